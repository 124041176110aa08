/*
 * Builds the seven-row daily check-in list from JsonData.Instance.dailyCheck, a string of
 * "index=state" pairs joined by '&'. On enable the string is parsed into
 * GlobalData.dailyCheckIsComplete. If it is empty or has the wrong number of pairs,
 * dailyCheckUpdate pads it with ING pairs, stores it back and parses again. Parsing promotes ING
 * rows below dailyCount to COMPLETE, and the cells are then built with each button named by its
 * row index so DailyCheckRecBtn can find its row.
 */
using System.Text;
using UnityEngine;

public class DailyCheckView : MonoBehaviour
{
	public GameObject DailyCheckCell;

	void OnEnable()
	{
		if(setDailyCheckComplete())
		{
			initRankingTableView();
		}
		else
		{
			dailyCheckUpdate();
		}
	}

	private void dailyCheckUpdate()
	{
		// With an empty string every row gets a pair; the first has no leading '&', e.g. "a=s&b=s"
		// for two rows, where s is DAILYCHECK_ING.
		StringBuilder nextDailyCheck = new StringBuilder(JsonData.Instance.dailyCheck);
		if(nextDailyCheck.ToString() == null || nextDailyCheck.ToString().Equals(string.Empty))
		{
			for(int i=0; i<GlobalData.dailyCheckIsComplete.Length; i++)
			{
				string index = GlobalData.dailyCheckData[i, 0];
				if(nextDailyCheck.ToString().Length == 0)
				{
					nextDailyCheck.AppendFormat(string.Format("{0}={1}", index, GlobalData.DAILYCHECK_ING));
				}
				else
				{
					nextDailyCheck.AppendFormat(string.Format("&{0}={1}", index, GlobalData.DAILYCHECK_ING));
				}
			}
		}
		else
		{
			string[] split = nextDailyCheck.ToString().Split('&');
			// Only rows after those already present are appended: with 7 rows and a 5-pair string,
			// i runs 0..1 and rows 5 and 6 are added, each with a leading '&'.
			for(int i=0; i<GlobalData.dailyCheckIsComplete.Length - split.Length; i++)
			{
				string index = GlobalData.dailyCheckData[split.Length + i, 0];
				if(nextDailyCheck.ToString().Length == 0)
				{
					nextDailyCheck.AppendFormat(string.Format("{0}={1}", index, GlobalData.DAILYCHECK_ING));
				}
				else
				{
					nextDailyCheck.AppendFormat(string.Format("&{0}={1}", index, GlobalData.DAILYCHECK_ING));
				}
			}
		}
		Debug.Log("defaultData : "+nextDailyCheck.ToString());
		// Stored back so the parse below, and later enables, see the padded string.
		JsonData.Instance.dailyCheck = nextDailyCheck.ToString();

		// Parses the padded string again; this recurses only while the pair count still differs
		// from the row count.
		if(setDailyCheckComplete())
		{
			initRankingTableView();
		}
		else
		{
			dailyCheckUpdate();
		}
	}

	private bool setDailyCheckComplete()
	{
		if(JsonData.Instance.dailyCheck == null || JsonData.Instance.dailyCheck.Equals(string.Empty))
		{
			return false;
		}
		
		// Pair position, not the text before '=', decides which row a state lands in; only the
		// number after '=' is read.
		string[] splits = JsonData.Instance.dailyCheck.Split('&');
		// On a count mismatch the array is left untouched and false tells the caller to pad.
		if(splits.Length == GlobalData.dailyCheckIsComplete.Length)
		{
			for(int i=0; i<splits.Length; i++)
			{
				string[] dayInfo = splits[i].Split('=');
				GlobalData.dailyCheckIsComplete[i] = checDailyCheckComplete(i, int.Parse(dayInfo[1]));
			}
			return true;
		}
		return false;
	}

	private int checDailyCheckComplete(int index, int value)
	{
		// Only ING can change. With dailyCount 3, rows 0, 1 and 2 become COMPLETE and rows 3 and
		// up stay ING; stored COMPLETE or ALREADY_REWARD values pass through unchanged.
		if(value == GlobalData.DAILYCHECK_ING)
		{
			int isReward = GlobalData.DAILYCHECK_ING;
			if(index <= JsonData.Instance.dailyCount-1)
			{
				isReward = GlobalData.DAILYCHECK_COMPLETE;
			}
			return isReward;
		}
		return value;
	}

	private void initRankingTableView()
	{
		// Destroy takes effect at frame end, so the children are also detached now, leaving
		// Reposition to lay out only the new cells.
		foreach (Transform child in GetComponent<UIGrid>().transform)
		{
			GameObject.Destroy(child.gameObject);
		}
		GetComponent<UIGrid>().transform.DetachChildren();
		transform.parent.GetComponent<UIScrollView>().ResetPosition();

		// Seven rows are fixed here, so both GlobalData tables need at least seven entries.
		for(int i=0; i<7; i++)
		{
			string dataIndex = GlobalData.dailyCheckData[i, 0];
			string dataTitle = GlobalData.dailyCheckData[i, 1];
			string dataReward = GlobalData.dailyCheckData[i, 2];
			string dataCount = GlobalData.dailyCheckData[i, 3];
			int dataIsComplete = GlobalData.dailyCheckIsComplete[i];

			GameObject dailyCheckItem = Instantiate(DailyCheckCell, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			dailyCheckItem.transform.parent = transform;
			dailyCheckItem.transform.localScale = new Vector3(1, 1, 1);

			//Label - Day
			GameObject goLabelDay = dailyCheckItem.transform.FindChild("label_day").gameObject;
			goLabelDay.GetComponent<UILabel>().text = dataTitle + Localized.Instance.DAILY_CHECK;
			
			//Icon - Reward
			GameObject goIconReward = dailyCheckItem.transform.FindChild("icon_reward").gameObject;
			goIconReward.GetComponent<UISprite>().spriteName = 
				(dataReward == JsonCommon.Item.itemCodeD0002) ? "ico_banana_comp" : "ico_coin_comp" ;
			
			//Label - Count
			GameObject goLabelCount = dailyCheckItem.transform.FindChild("label_count").gameObject;
			// "n0" adds group separators and no decimals, e.g. 1000 shows as "X 1,000" under an
			// English culture.
			goLabelCount.GetComponent<UILabel>().text = string.Format("X {0:n0}", int.Parse(dataCount));
			
			//ToggleButton - Receive
			GameObject goButtonRecieve = dailyCheckItem.transform.FindChild("button_receive").gameObject;
			// This rename is how DailyCheckRecBtn learns its row, since it parses its own name.
			goButtonRecieve.name = dataIndex;

			// The toggle is on only for a claimable COMPLETE row. Any other value keeps the
			// prefab's default.
			if(GlobalData.dailyCheckIsComplete[i] == GlobalData.DAILYCHECK_ING)
			{
				goButtonRecieve.GetComponent<UIToggle>().value = false;
			}
			else if(GlobalData.dailyCheckIsComplete[i] == GlobalData.DAILYCHECK_COMPLETE)
			{
				goButtonRecieve.GetComponent<UIToggle>().value = true;
			}
			else if(GlobalData.dailyCheckIsComplete[i] == GlobalData.DAILYCHECK_ALREADY_REWARD)
			{
				goButtonRecieve.GetComponent<UIToggle>().value = false;
			}
		}

		// Layout runs first, then the scrollbars update and the scroll resets, so the list starts
		// at its top with the new size.
		GetComponent<UIGrid>().Reposition();
		transform.parent.GetComponent<UIScrollView>().UpdateScrollbars(true);
		transform.parent.GetComponent<UIScrollView>().ResetPosition();
		transform.parent.GetComponent<UIPanel>().Refresh();
	}
}
