/*
 * Raises material renderQueue values by an integer depth above each shader's default queue, which
 * controls draw order. Each component applies its depth in Start, either to its own renderer or
 * down its hierarchy. A child carrying its own SetRenderDepth ends the parent's walk at that
 * child, and the child is reapplied with its own depth only once the parent has been set up.
 */
using UnityEngine;

namespace Plush {
	public class SetRenderDepth : PlushBehavior {

		public int depth = 0;
		public bool applyToChildren = true;
		public bool isLocked = false;

		private bool isSetup = false;
		
		public static void Apply(GameObject obj, int depth, bool recursive) {
			SetRenderDepth setDepth = obj.GetComponent(typeof(SetRenderDepth)) as SetRenderDepth;
			if(setDepth != null) {
				setDepth.applyToChildren = recursive;
				setDepth.Apply(depth);
			}
		}

		/// <summary>
		/// In the recursive case, ApplyRelativeRecursive already adds depth to obj's own component,
		/// so the non-recursive add is skipped to avoid counting it twice. For example, depth 2
		/// shifted by 5 becomes 7. If obj has no component, depths change but no renderer is
		/// updated.
		/// </summary>
		public static void ApplyRelative(GameObject obj, int depth, bool recursive) {
			if(recursive) {
				ApplyRelativeRecursive(obj, depth);
			}

			SetRenderDepth setDepth = obj.GetComponent(typeof(SetRenderDepth)) as SetRenderDepth;
			if(setDepth != null) {
				setDepth.applyToChildren = recursive;
				if(!recursive) setDepth.depth += depth;
				setDepth.Apply();
			}
		}
		
		public static void ApplyRelativeRecursive(GameObject obj, int depth) {
			SetRenderDepth setDepth = obj.GetComponent(typeof(SetRenderDepth)) as SetRenderDepth;
			if(setDepth != null) {
				setDepth.depth += depth;
			}
			foreach(Transform child in obj.transform) {
				ApplyRelativeRecursive(child.gameObject, depth);
			}
		}

		private void Start() {
			isSetup = false;
			Apply();
		}
		
		public void Apply(int d) {
			depth = d;
			Apply();
		}
		
		public void Apply() {
			if(Application.isPlaying) {
				if(applyToChildren) {
					SetRenderDepthRecursively();
				} else {
					if(renderer != null && renderer.material != null) {
						// Queue is the shader default plus depth. For example, a Transparent
						// shader's 3000 with depth 2 gives 3002.
						renderer.material.renderQueue = renderer.material.shader.renderQueue + depth;
					}
				}
			}
			isSetup = true;
		}

		public void SetRenderDepthRecursively() {
			SetRenderDepthRecursivelyObj(transform);
		}
		
		public void SetRenderDepthRecursivelyObj(Transform obj) {
			if(obj.renderer != null && obj.renderer.materials.Length > 0) {
				obj.gameObject.renderer.material.renderQueue = obj.gameObject.renderer.material.shader.renderQueue + depth;
			}
			
			if(obj.childCount > 0) {
				foreach(Transform child in obj) {
					SetRenderDepth depthObject = child.gameObject.GetComponent(typeof(SetRenderDepth)) as SetRenderDepth;
					if(depthObject != null) {
						// During the first Apply from Start, isSetup is still false, so nested
						// components are left to their own Start. Later Apply calls reapply them
						// with their own depth.
						if(isSetup)
							depthObject.SetRenderDepthRecursively();
					} else {
						SetRenderDepthRecursivelyObj(child);
					}
				}
			}
		}
		
		/// <summary>
		/// Unlike the instance walk, this ignores nested SetRenderDepth components and gives every
		/// renderer in the tree the same depth.
		/// </summary>
		public static void SetRenderDepthRecursively(Transform obj, int depth) {
			if(obj.renderer != null && obj.renderer.materials.Length > 0) {
				obj.gameObject.renderer.material.renderQueue = obj.gameObject.renderer.material.shader.renderQueue + depth;
			}
			
			if(obj.childCount > 0) {
				foreach(Transform child in obj) {
					SetRenderDepthRecursively(child, depth);
				}
			}
		}
	}
}
