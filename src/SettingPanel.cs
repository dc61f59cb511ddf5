/*
 * Settings screen that loads music, sound and gravity from shared game data into sliders on Show,
 * and saves them only when back is clicked.
 */
using UnityEngine;

public class SettingPanel:UIBase{
	private UISlider music;
	private UISlider sound;
	private UISlider gravity;

	public SettingPanel(){}
	public override void Show(){
		 base.Show();
		GameObject go=transform.FindChild("Anchor/parent/back").gameObject;
		// Skipping an existing listener stops repeated Show calls from stacking Back handlers.
		if(!go.GetComponent<UIEventListener>()){
			UIEventListener.Get(go).onClick+=Back;
		}
		music=transform.FindChild("Anchor/parent/Slider1").GetComponent<UISlider>();
		sound=transform.FindChild("Anchor/parent/Slider2").GetComponent<UISlider>();
		gravity=transform.FindChild("Anchor/parent/Slider3").GetComponent<UISlider>();
		// Maps gravity 0.002–0.008 onto slider 0–1; 0.005 gives 0.5.
		gravity.value=(Singleton<GameDateMgr>.GetInstance().m_Gravity-0.002f)*1000/6;
		music.value=Singleton<GameDateMgr>.GetInstance().m_Music;
		sound.value=Singleton<GameDateMgr>.GetInstance().m_Sound;
	}
	void Update(){

		// Escape leaves without saving slider changes.
		if(Input.GetKeyDown(KeyCode.Escape)){
			Singleton<UIManager>.GetInstance().ShowStartManu();
		}
	}
	void Back(GameObject go){
		Singleton<GameDateMgr>.GetInstance().m_Music=music.value;
		Singleton<GameDateMgr>.GetInstance().m_Sound=sound.value;
		// Inverse of the Show mapping: 0.5 becomes 0.005.
		Singleton<GameDateMgr>.GetInstance().m_Gravity=0.006f*gravity.value+0.002f;
		Singleton<UIManager>.GetInstance().ShowStartManu();
	}
}
