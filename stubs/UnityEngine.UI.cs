// Stand-in for Unity's UI button and its event: Unity itself is not rebuilt.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		public void Invoke()
		{
			foreach (UnityAction call in listeners.ToArray())
				call();
		}
	}
}

namespace UnityEngine.UI
{
	// A click is onClick.Invoke().
	public class Button : MonoBehaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
