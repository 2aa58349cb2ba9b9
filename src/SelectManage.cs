/*
 * Runs a five-entry selection screen. After a transition sound and a 0.8 second delay, it attaches
 * a press handler to each button. Each handler runs a shared press routine, starts a faded async
 * load of its level and plays a sound. The press routine disables every button's collider,
 * animates the chosen button and slides the matching car. Lock shows or hides the lock markers and
 * dims or restores the inner cars.
 */
using UnityEngine;  
using LitJson;  

public class SelectManage : MonoBehaviour 
{
	public SpriteRenderer[] m_Cars;
	public GameObject[] m_Locks;
	public GameObject[] m_Buttons = new GameObject[5];

	private void Start() 
	{
		App.MgrAudio.Play("transition", false, 1, 1);

		// Handlers are attached only after the delay, so presses made during the transition sound
		// are not seen.
		App.MgrTool.YieldMethod(0.8f, () => 
		{
			ButtonEvent();
		});
	}

	private void ButtonEvent()
	{
		// Handlers act on press-down only. Button index i loads level e_0(i+1); for example, index
		// 2 loads e_03.
		UIEventListener.Get (m_Buttons [0]).onPress += (go, isDown) => 
		{
			if (isDown) 
			{
				AfterOnPress(0);

				App.MgrLevel.Load("e_01", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
				App.MgrAudio.Play("select_car", false, 1, 1);
			}
		};

		UIEventListener.Get (m_Buttons [1]).onPress += (go, isDown) => 
		{
			if (isDown) 
			{
				AfterOnPress(1);

				App.MgrLevel.Load("e_02", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
				App.MgrAudio.Play("select_car", false, 1, 1);
			}
		};

		UIEventListener.Get (m_Buttons [2]).onPress += (go, isDown) => 
		{
			if (isDown) 
			{
				AfterOnPress(2);

				App.MgrLevel.Load("e_03", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
				App.MgrAudio.Play("player_snowmobile_engine_power_up", false, 1, 1);
			}
		};

		UIEventListener.Get (m_Buttons [3]).onPress += (go, isDown) => 
		{
			if (isDown) 
			{
				AfterOnPress(3);

				App.MgrLevel.Load("e_04", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
				App.MgrAudio.Play("player_boat_engine_power_up", false, 1, 1);
			}
		};

		UIEventListener.Get (m_Buttons [4]).onPress += (go, isDown) => 
		{
            if (isDown)
            {
                AfterOnPress(4);

                App.MgrLevel.Load("e_05", 1.2f, LoadType.LoadingCacheStreamFadeAsync);
				App.MgrAudio.Play ("select_submarine", false, 1, 1);
			}
		};
	}

	private void AfterOnPress(int num)
	{
		App.MgrAudio.Play ("police_alarm", false, 1, 1);

		for (int i = 0; i < m_Buttons.Length; i++) 
		{
			// Disabling every collider stops a second press from starting another level load. This
			// requires each button to carry a Collider2D.
			m_Buttons[i].GetComponent<Collider2D>().enabled = false;
		}

		App.MgrTool.TweenPress (m_Buttons [num], 0.2f, 1.2f);

		MyTween.PositionPlay (m_Cars [num].gameObject, 1, new Vector3 (25, 0, 0), UITweener.Method.EaseInOut, UITweener.Style.Once, 0);
	}

	public void Lock(bool isLock)
	{
		if (isLock) 
		{
			for (int i = 0; i < m_Locks.Length; i++) 
			{
				m_Locks [i].SetActive (true);
			}

			// Only inner cars change tint. With five cars, indexes 1 to 3 are set to half grey,
			// and the first and last keep their colour.
			for (int i = 1; i < m_Cars.Length-1; i++ ) 
			{
				m_Cars [i].color = new Color(0.5f, 0.5f, 0.5f, 1);
			}

		} else {
			for (int i = 0; i < m_Locks.Length; i++) 
			{
				m_Locks [i].SetActive (false);
			}

			for (int i = 1; i < m_Cars.Length - 1; i++) 
			{
				m_Cars [i].color = new Color(1, 1, 1, 1);
			}
		}
	}
}
