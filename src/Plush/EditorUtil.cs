/*
 * Static helpers that convert between project-relative "Assets/" paths and absolute paths under
 * Application.dataPath, copy a directory tree recursively, measure the screen in pixels and
 * inches, and linearly interpolate floats and vectors. The two path converters undo each other.
 * The inch measurements divide the pixel size from GetMainGameViewSize by Screen.dpi.
 */
using System;
using System.IO;

using UnityEngine;


namespace Plush {
	public class EditorUtil {
		public EditorUtil() {}

		public static bool IsUnityPro() {
			bool result = true;
			return result;
		}

		public static void SetSelectedObject(GameObject obj) {
		}

		public static void LoadScene(string path) {
		}

		public static void LoadSceneAdditive(string path) {
		}

		public static UnityEngine.Object LoadAssetAtPath(string assetPath, Type type) {
			UnityEngine.Object result = null;
			return result;
		}
		
		public static void CreateAsset(UnityEngine.Object obj, string path) {
		}

		public static string GetAssetPath(UnityEngine.Object obj) {
			string result = string.Empty;
			return result;
		}
		
		public static string GetAssetName(UnityEngine.Object obj) {
			string result = string.Empty;
			return result;
		}

		public static void UndoRecordObject(UnityEngine.Object obj, string name) {
		}
		
		public static void UndoCreatedObject(UnityEngine.Object obj, string name) {
		}
		
		/// <summary>
		/// Replaces the leading six characters "Assets" with dataPath and keeps the slash that
		/// follows. With dataPath "/proj/Assets", "Assets/a.png" becomes "/proj/Assets/a.png". A
		/// path that doesn't start with "Assets/" is returned unchanged.
		/// </summary>
		public static string AssetPathToLongForm(string path) {
			if(path.IndexOf("Assets/") == 0) {
				path = Application.dataPath + path.Substring(6);
			}
			return path;
		}
		
		/// <summary>
		/// Cuts the path so it starts at the last six characters of dataPath, the "Assets" folder
		/// name. With dataPath "/proj/Assets" (length 12), the path is cut at index 6, so
		/// "/proj/Assets/a.png" becomes "Assets/a.png". Paths outside dataPath pass through
		/// unchanged.
		/// </summary>
		public static string AssetPathToShortForm(string path) {
			if(path.IndexOf(Application.dataPath) == 0) {
				path = path.Substring(Application.dataPath.Length - 6);
			}
			return path;
		}

		/// <summary>
		/// Rebuilds srcPath's tree under dstPath, copying each directory's files before descending
		/// into its subdirectories. File.Copy is called without overwrite, so a file of the same
		/// name already in the destination throws IOException, and the copy stops partway.
		/// </summary>
		public static void CopyDirectory(string srcPath, string dstPath) {
			// Create dst path if it doesn't exist
			if(!Directory.Exists(dstPath)) {
				Directory.CreateDirectory(dstPath);
			}

			// Copy all the files
			foreach(string file in Directory.GetFiles(srcPath)) {
				string dstFile = Path.Combine(dstPath, Path.GetFileName(file));
				File.Copy(file, dstFile);
			} 

			// Process directories recursively
			foreach(string dir in Directory.GetDirectories(srcPath))  {
				string dstDir = Path.Combine(dstPath, Path.GetFileName(dir));
				CopyDirectory(dir, dstDir);
			}
		}

		public static void ImportAsset(string path) {
		}

		public static void Refresh() {
		}

		public static void StopPlayback() {
		}

		public static string CurrentScene() {
			string result = string.Empty;
			return result;
		}

		public static string GetScenePath() {
			string result = string.Empty;
			return result;
		}
		
		public static Vector2 GetMainGameViewSize()
		{
			return new Vector2 (Screen.width, Screen.height);
		}
		
		public static float GetScreenDPI() {
			float dpi = Screen.dpi;
			
			Vector2 view = GetMainGameViewSize();
			
			return dpi;
		}
		
		/// <summary>
		/// Width in inches is pixels divided by dots per inch. For example, 1920 pixels at 160 dpi
		/// gives 12 inches.
		/// </summary>
		public static float GetScreenWidthInches() {
			float dpi = GetScreenDPI();
			
			float width = GetMainGameViewSize().x/dpi;
			
			return width;
		}
		
		public static float GetScreenHeightInches() {
			float dpi = GetScreenDPI();
			
			float height = GetMainGameViewSize().y/dpi;
			
			return height;
		}

		public static void SetDirty(UnityEngine.Object obj) {
		}

		public static UnityEngine.Object InstantiatePrefab(UnityEngine.Object obj) {
			UnityEngine.Object result = null;
			return result;
		}

		public static void Dokuwiki(string pageName) {
		}
		
		// Animation
		public static AnimationClip[] GetAnimationClips(GameObject obj) {
			AnimationClip[] result = null;
			
			return result;
		}
		
		public static void AnimationTransformAtTime(AnimationClip clip, float time, Transform xform) {
		}

		/// <summary>
		/// Linear blend where amount 0 returns a exactly and 1 gives b. For example, 0.25 between
		/// 10 and 20 gives 12.5. Amounts outside 0..1 extrapolate rather than clamp.
		/// </summary>
		public static float Interpolate(float a, float b, float amount)
		{
			if(amount == 0) { return a; }
			
			return (1-amount)*a + b * amount;
		}
		
		/// <summary>
		/// Same blend as the float version, applied to each component separately.
		/// </summary>
		public static Vector3 Interpolate(Vector3 a, Vector3 b, float amount)
		{
			Vector3 v = Vector3.zero;
			
			if(amount == 0) { return a; }
			
			v.x = (1-amount)*a.x + b.x * amount;
			v.y = (1-amount)*a.y + b.y * amount;
			v.z = (1-amount)*a.z + b.z * amount;
			
			return v;
		}
		
		public static Vector4 Interpolate(Vector4 a, Vector4 b, float amount)
		{
			Vector4 result = Vector4.zero;
			
			if(amount == 0) { return a; }
			
			result.x = (1-amount)*a.x + b.x * amount;
			result.y = (1-amount)*a.y + b.y * amount;
			result.z = (1-amount)*a.z + b.z * amount;
			result.w = (1-amount)*a.w + b.w * amount;
			
			return result;
		}

		public static void DrawBox(Vector3 a, Vector3 b) {
		}

		public static void DrawBounds(Bounds b) {
		}
	}
}
