/*
 * Callback signature that receives a MovieClip together with an integer id.
 */
using pumpkin.display;

public delegate void myHandler(MovieClip tMC, int id);
