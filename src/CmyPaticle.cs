using UnityEngine;

public class CmyPaticle : MonoBehaviour {
	private ParticleSystem m_currentParticleEffect;
	private ParticleSystem.Particle[] ParticleList;
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Every frame after particles update, reads all live particles and sets each position to the
	/// origin of the system's simulation space, keeping them stacked on one point.
	/// </summary>
	void LateUpdate () 
	{
		m_currentParticleEffect = (ParticleSystem)GetComponent("ParticleSystem");
		 
		ParticleList = new ParticleSystem.Particle[ m_currentParticleEffect.particleCount ];
		m_currentParticleEffect.GetParticles( ParticleList );
		
		for( int i = 0; i < ParticleList.Length; i++ )
		{
			ParticleList[i].position = Vector3.zero;
		}
		
		m_currentParticleEffect.SetParticles( ParticleList, m_currentParticleEffect.particleCount );
	}
}
