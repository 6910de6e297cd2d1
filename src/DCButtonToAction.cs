/*
 * On Awake, hooks the sibling Button's click to the virtual, empty ButtonAct that subclasses
 * override.
 */
using UnityEngine;
using UnityEngine.UI;

// 20131227, 버튼을 누르면 액션을 취하도록 통합한다.
public class DCButtonToAction : MonoBehaviour {
	
	private Button btn;
	
	void Awake() {
		btn = gameObject.GetComponent<Button>();

		if(btn != null)
		{
			btn.onClick.AddListener(()=>{ ButtonAct();} );
		}		
	}
	
	public virtual void ButtonAct()
	{

	}
}
