// Stand-in for HOTween (Holoville.HOTween), not its code: To moves a Vector3 property to a value over
// a duration in scaled time, run by an object that Init puts in the scene.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween {
	public static class HOTween {
		class Tween {
			public object target;
			public PropertyInfo property;
			public Vector3 from, to;
			public float duration, elapsed;
		}

		class Runner : MonoBehaviour {
			void Update() {
				foreach (Tween tween in tweens.ToArray()) {
					tween.elapsed += Time.deltaTime;
					tween.property.SetValue(tween.target, Vector3.Lerp(tween.from, tween.to, tween.elapsed / tween.duration));
					if (tween.elapsed >= tween.duration) tweens.Remove(tween);
				}
			}
		}

		static List<Tween> tweens = new List<Tween>();

		public static void Init(bool permanentInstance, bool renameInstanceToCountTweens, bool allowOverwriteManager) {
			tweens.Clear();
			new GameObject("HOTween").AddComponent<Runner>();
		}

		public static void To(object target, float duration, string property, object endValue) {
			PropertyInfo info = target.GetType().GetProperty(property);
			tweens.Add(new Tween { target = target, property = info, from = (Vector3)info.GetValue(target), to = (Vector3)endValue, duration = duration });
		}
	}
}
