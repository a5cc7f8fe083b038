/*
 * Runs a linear quest chain whose active quest index, per-quest progress counts and character
 * scale are all stored in PlayerPrefs. Every frame, Update reloads them, refreshes the quest log
 * text and opens the shared quest window once when a quest is offered and once when its count is
 * met. Other code reports progress through AddQuestCounter. Closing the window through TaskClose
 * first marks the quest taken, and after the completion popup it marks the quest completed and
 * advances the index. Start seeds stored values on first play, and ResetData clears them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class QuestManager : MonoBehaviour {

	[SeparatorAttribute("Character")]
	public GameObject MainCharacter;
	public GameObject Woman;
	[SeparatorAttribute("Quest Definations")]
	public GameObject QuestWindow;
	public Text QuestTitle;
	public Text QuestInfo;
	public Image QuestIcon;
	public int QuestNumberCounter;
	public AudioClip Quest_Complete;
	public AudioClip Quest_Take;
	public AudioClip Click;



	public static QuestManager instance;

	float waitreset;

	[SeparatorAttribute("Quest Log Window")]
	public Text QuestNumber;
	public Text QuestDefination;

	[SeparatorAttribute("Quest List")]
	public List<Quests> QuestList = new List<Quests> ();




	[System.Serializable]
	public class Quests
	{
		public bool taked;
		public bool completed;
		public bool completeshowed;
		public bool takeshowed;


		public bool countcompleted;
		public int count;
		public int countlimit;
		public int XpReward;


		public string takeinfo;
		public string completeinfo;

		public Sprite takeicon;
		public Sprite completeicon;
	}


	void Start()
	{
		if (PlayerPrefs.GetInt("FIRSTPLAY") == 0) 
		{
			PlayerPrefs.SetFloat ("BUYUME_X", MainCharacter.transform.localScale.x);
			PlayerPrefs.SetFloat ("BUYUME_Y", MainCharacter.transform.localScale.y);
			PlayerPrefs.SetFloat ("BUYUME_Z", MainCharacter.transform.localScale.z);
			PlayerPrefs.SetInt ("CHARACTERLEVEL", 1);
			PlayerPrefs.SetInt ("WOMANCONTROL", 0);
			PlayerPrefs.SetInt ("FIRSTPLAY", 1);
		}
	}

	void Awake () 
	{
		if (QuestManager.instance == null)
		{
			QuestManager.instance = this;
		}
	}

	void Update()
	{
		if (PlayerPrefs.GetInt ("WOMANCONTROL") == 0)
		{
			Woman.gameObject.SetActive (false);
		}

		// Once quest 2 is completed the flag is stored, so the woman stays active in later
		// sessions.
		if (QuestList[2].completed)
		{
			PlayerPrefs.SetInt ("WOMANCONTROL", 1);
		}

		if (PlayerPrefs.GetInt ("WOMANCONTROL") == 1)
		{
			Woman.gameObject.SetActive (true);
		}


				
		// Scale is applied from PlayerPrefs every frame, so growth stored by TaskClose shows on
		// the next frame.
		MainCharacter.transform.localScale = new Vector3 (PlayerPrefs.GetFloat ("BUYUME_X"), PlayerPrefs.GetFloat ("BUYUME_Y"), PlayerPrefs.GetFloat ("BUYUME_Z"));
						
						
		//Quest Counter.//


		QuestNumberCounter = PlayerPrefs.GetInt("QUESTNUMBERCOUNTER");
			
		// Count is reloaded each frame, so AddQuestCounter must save the count as well as set it.
		QuestList[QuestNumberCounter].count = PlayerPrefs.GetInt("QUEST"+ QuestNumberCounter +"COUNT");
			
		QuestDefination.text = QuestList[QuestNumberCounter].takeinfo + ": " + QuestList[QuestNumberCounter].count + " / " + QuestList[QuestNumberCounter].countlimit;
			
		QuestNumber.text = "Quest:  " + (QuestNumberCounter + 1);
			
		// The takeshowed flag keeps the offer popup from reopening every frame. It lives only in
		// memory, not in PlayerPrefs.
		if(QuestList[QuestNumberCounter].taked == false && QuestList[QuestNumberCounter].takeshowed == false)
		{
			QuestDefinations(QuestNumberCounter);
				
			QuestWindow.gameObject.SetActive(true);
			QuestList[QuestNumberCounter].takeshowed = true;
			GetComponent<AudioSource>().volume = 0.2f;
			GetComponent<AudioSource>().PlayOneShot(Quest_Take);
		}
			
		// This popup and the XP reward fire once, guarded by completeshowed. Because
		// countcompleted is set further down, they appear on the frame after the count reaches its
		// limit.
		if(QuestList[QuestNumberCounter].taked == true && QuestList[QuestNumberCounter].countcompleted == true && QuestList[QuestNumberCounter].completeshowed == false)
		{
			QuestDefinations(QuestNumberCounter);
				
			QuestWindow.gameObject.SetActive(true);
			QuestList[QuestNumberCounter].completeshowed = true;
			GetComponent<AudioSource>().volume = 1;
			GetComponent<AudioSource>().PlayOneShot(Quest_Complete);

			LevelManager.instance.AddXP(QuestList[QuestNumberCounter].XpReward);
		}
			
		// For example, with countlimit 5, the fifth AddQuestCounter call makes count 5 and sets
		// countcompleted.
		if(QuestList[QuestNumberCounter].count == QuestList[QuestNumberCounter].countlimit)
		{
			QuestList[QuestNumberCounter].countcompleted = true;
		}
			
		if(QuestList[QuestList.Count - 1].countcompleted == true)
		{
			QuestNumber.text = "Congragulations!";
			QuestDefination.text = "All quests completed.";
		}
			
		if(QuestList[QuestList.Count -1].completed == true)
		{
			PlayerPrefs.SetInt("QUESTSCOMPLETED", 1);
		}
			
		// Once QUESTSCOMPLETED is saved, the window is forced closed every frame and the final
		// message is shown.
		if(PlayerPrefs.GetInt("QUESTSCOMPLETED") == 1)
		{
			QuestWindow.gameObject.SetActive(false);
			QuestNumber.text = "Congragulations!";
			QuestDefination.text = "All quests completed.";
		}
	}


		
	/// <summary>
	/// Clearing FIRSTPLAY makes the next Start re-seed scale, level and the woman flag from current
	/// values.
	/// </summary>
	public void ResetData()
	{
		PlayerPrefs.SetInt ("QUESTNUMBERCOUNTER", 0);
			
		for (int i = 0; i <= QuestList.Capacity; i ++)
		{
			PlayerPrefs.SetInt ("QUEST" + i + "COUNT", 0);
				
		}
			
		PlayerPrefs.SetInt ("FIRSTPLAY", 0);
	}

		
	/// <summary>
	/// Only the active quest can advance, and its count stops at countlimit. Each increment is
	/// saved at once.
	/// </summary>
	public void AddQuestCounter(int questNumber)
	{
		if (QuestList[QuestNumberCounter].count != QuestList[QuestNumberCounter].countlimit && QuestNumberCounter == questNumber)
		{
			QuestList[QuestNumberCounter].count ++;
			PlayerPrefs.SetInt ("QUEST" + QuestNumberCounter + "COUNT", QuestList[QuestNumberCounter].count);
		}
	}
		
	/// <summary>
	/// Chooses the offer or the completion text by taked and fills the window fields shared by all
	/// quests.
	/// </summary>
	public void QuestDefinations(int questNumber)
	{
			
			
		if (QuestList[questNumber].taked == false)
		{
			QuestTitle.text = "NEW TASK";
			QuestInfo.text = QuestList[questNumber].takeinfo;
				
			QuestIcon.sprite = QuestList[questNumber].takeicon;
				
		}
			
			
		if (QuestList[questNumber].taked == true && QuestList[questNumber].completed == false)
		{
			QuestTitle.text = "TASK COMPLETED";
			QuestInfo.text = QuestList[questNumber].completeinfo;
				
			QuestIcon.sprite = QuestList[questNumber].completeicon;
		}
	}
		
		
	public void TaskClose()
	{
		GetComponent<AudioSource>().PlayOneShot(Click);

		QuestWindow.gameObject.SetActive (false);



			
		// The first close only marks the quest taken. The check below also needs completeshowed,
		// which Update sets only after taked, so that same close cannot complete the quest.
		if (QuestList[QuestNumberCounter].taked == false)
		{
			QuestList[QuestNumberCounter].taked = true;
				
		}
			
			
		if (QuestList[QuestNumberCounter].taked == true && QuestList[QuestNumberCounter].completeshowed == true)
		{
			QuestList[QuestNumberCounter].completed = true;
				
				
				
			// On the last quest the index stays put, so Update keeps showing that quest.
			if (QuestNumberCounter < QuestList.Count - 1)
			{
				QuestNumberCounter ++;
					
				PlayerPrefs.SetInt("QUESTNUMBERCOUNTER", QuestNumberCounter);
				// Each advance grows the stored scale by 1 percent, for example 1.0 to 1.01 to
				// 1.0201, until quest 4 is completed.
				if(!QuestList[4].completed)
				{
					PlayerPrefs.SetFloat ("BUYUME_X", PlayerPrefs.GetFloat ("BUYUME_X")+ PlayerPrefs.GetFloat ("BUYUME_X") * 0.01f);
					PlayerPrefs.SetFloat ("BUYUME_Y", PlayerPrefs.GetFloat ("BUYUME_Y") + PlayerPrefs.GetFloat ("BUYUME_Y") * 0.01f);
					PlayerPrefs.SetFloat ("BUYUME_Z", PlayerPrefs.GetFloat ("BUYUME_Z") + PlayerPrefs.GetFloat ("BUYUME_Z") * 0.01f);
				}
			}
		}
	}

}
