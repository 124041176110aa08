/*
 * Keeps player progress in one XML file under the persistent data path, tagged with the device
 * identifier. Start sets the key and path, then either loads the file or, when none exists, writes
 * one from the current values in Manager._instance.pd. Saving builds a DoongdoongData root holding
 * Key and PlayerData; device builds encrypt the XML with GlobalFunction while the editor writes it
 * plain. Loading rejects a file whose Key differs from this device and overwrites it, otherwise
 * copies each value into pd, saves again and then initialises sign-in info.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class FileDataManager : MonoBehaviour {
  
	/// <summary>
	/// Set in Start; both load and save use it, so until Start runs it is null and key is empty.
	/// </summary>
	private string path;
    private string filename = "doongdoong.dat";
	private string key = string.Empty;
	
	void Awake(){
		// Registered in Awake so other components, such as the mission panel, can call
		// saveShooterData through Manager.
		Manager._instance.filedatamanager = this;
	}

	// Use this for initialization
	void Start () {
		// Key and path must be set before LoadData, since loading compares against key and saving
		// writes both.
		key = SystemInfo.deviceUniqueIdentifier;
		path = Application.persistentDataPath + "/" + filename;
		LoadData();
        print(path);
	}

	void LoadData(){
		print("KEY ====   " + key);
		  
		//判断是否第一次运行程序
		if (File.Exists(path))
        {
            LoadShooterData();
		}
		else		//不存在就创建 
        {				
			// No file yet: write the in-memory values so the next launch finds one.
			saveShooterData();
		}
	}
	
	public void LoadShooterData(){
		XmlDocument xmlDoc = new XmlDocument();
		// With no resolver, loading does not fetch external resources such as DTDs referenced by
		// the XML.
		xmlDoc.XmlResolver = null;

		if(Application.isEditor)
		{
			// The editor reads plain XML to match the plain save below, so a file from a device
			// build will not load here.
			xmlDoc.Load(path);				
		}
		else
		{
			StreamReader sr = null;
			try
			{
				//从文件中还原数据
				sr = File.OpenText(path);
				string str = sr.ReadToEnd();	//读取文件中的所有字符
				string strinfo = GlobalFunction.Instance.decrypted3Des(str);
				xmlDoc.LoadXml(strinfo);
			}
			catch(System.Exception e)
			{
				// On read or decrypt failure nothing is copied into pd and the file is not
				// rewritten.
				Debug.Log("LOAD FILE FAIL~~~~~~~~~~~~~~" + e.Message);
				return;
			}
			finally
			{
				if(sr != null)
				{
					sr.Close();
				}
			}
		}

		string savedKey = xmlDoc.GetElementsByTagName("Key")[0].InnerText;
		
		// A file made on another device is discarded and replaced with the current in-memory
		// values.
		if(savedKey != key)
		{
			//数据被非法修改过
			saveShooterData();
			return;
		}

		//读取玩家数据
		getPlayerData(xmlDoc);
		// Runs only after a load that matched the key, not on first run or on a replaced file.
		initSomeInfo();
		
	}
	
	private void initSomeInfo(){
		Manager._instance.siginmanager._initSiginInfo();
	}
	
	public void saveShooterData(){
		XmlDocument xmlDoc = new XmlDocument();
		//创建根节点
		XmlElement rootEle = xmlDoc.CreateElement("DoongdoongData");
		xmlDoc.AppendChild(rootEle);
		
		//创建Key子节点
		XmlElement ele = xmlDoc.CreateElement("Key");
		ele.InnerText = key;
		rootEle.AppendChild(ele);
		
		//创建PlayerData子节点
		setPlayerData(xmlDoc, rootEle);
		
		if(Application.isEditor)
		{
			xmlDoc.Save(path);				
		}
		else
		{
			string strinfo = GlobalFunction.Instance.encrypted3Des(xmlDoc.OuterXml);
			
			FileInfo info = new FileInfo(path);
		    // Any old file is deleted before the encrypted text is written as one line.
		    if (info.Exists){info.Delete();}
		    StreamWriter writer = info.CreateText();
		    writer.WriteLine(strinfo);
		    writer.Flush();
		    writer.Close();
		    writer.Dispose();
		}
	}
	
	private void setPlayerData(XmlDocument xmlDoc, XmlElement root)
	{
		XmlElement playerDataEle = xmlDoc.CreateElement("PlayerData");
		root.AppendChild(playerDataEle);

		// Five fields joined by '|', in the order getPlayerData reads indices 0 to 4; for example
		// counts 3 and 2 start the value as "3|2|".
		addElement(xmlDoc, playerDataEle, "sigin",
		           Manager._instance.pd.siginCount + "|" + 
		           Manager._instance.pd.siginRewardNum + "|" + 
		           Manager._instance.pd.siginTime + "|" + 
		           Manager._instance.pd.siginRewardShunxu + "|" + 
		           Manager._instance.pd.siginRewardIsGet);
		
		addElement(xmlDoc,playerDataEle, "flowerCount", Manager._instance.pd.flowerCount.ToString());
		addElement(xmlDoc,playerDataEle, "coinCount", Manager._instance.pd.coinCount.ToString());
		addElement(xmlDoc,playerDataEle, "bananaCount", Manager._instance.pd.bananaCount.ToString());
		
		addElement(xmlDoc,playerDataEle, "lottery", Manager._instance.pd.isLottery + "|" + Manager._instance.pd.lotteryTime);
		
		addElement(xmlDoc,playerDataEle, "fristResurrection", Manager._instance.pd.isFristResurrection + "|" + Manager._instance.pd.fristResurrectionTime);
		
		addElement(xmlDoc,playerDataEle, "missioninfo_1", Manager._instance.pd.getMissionInfo_1());
		addElement(xmlDoc,playerDataEle, "missioninfo_2", Manager._instance.pd.getMissionInfo_2());
		addElement(xmlDoc,playerDataEle, "missioninfo_3", Manager._instance.pd.getMissionInfo_3());
		addElement(xmlDoc,playerDataEle, "missioninfo_4", Manager._instance.pd.getMissionInfo_4());
		addElement(xmlDoc,playerDataEle, "missioninfo_5", Manager._instance.pd.getMissionInfo_5());
		addElement(xmlDoc,playerDataEle, "missioninfo_6", Manager._instance.pd.getMissionInfo_6());
		addElement(xmlDoc,playerDataEle, "missioninfo_7", Manager._instance.pd.getMissionInfo_7());
		
		addElement(xmlDoc,playerDataEle, "isXinshouPack", Manager._instance.pd.isXinshouPack + "");
	}

	private void getPlayerData(XmlDocument xmlDoc)
	{
		// getValueInt ignores the value passed in: a present element is parsed, a missing one
		// gives 0, not the current count.
		Manager._instance.pd.flowerCount = getValueInt(Manager._instance.pd.flowerCount, "flowerCount", xmlDoc, 0);
		Manager._instance.pd.coinCount = getValueInt(Manager._instance.pd.coinCount, "coinCount", xmlDoc, 0);
		Manager._instance.pd.bananaCount = getValueInt(Manager._instance.pd.bananaCount, "bananaCount", xmlDoc, 0);
		
		string str = getValueString(string.Empty, "sigin", xmlDoc, string.Empty);
		// Needs at least five '|'-separated parts with integers in the first two; a missing
		// element yields an empty string and int.Parse throws, which nothing here catches.
		Manager._instance.pd.siginCount = int.Parse(str.Split('|')[0]);
		Manager._instance.pd.siginRewardNum = int.Parse(str.Split('|')[1]);
		Manager._instance.pd.siginTime = str.Split('|')[2].ToString();
		Manager._instance.pd.siginRewardShunxu = str.Split('|')[3].ToString();
		Manager._instance.pd.siginRewardIsGet = str.Split('|')[4].ToString();
		
		//每日转盘
		string strLottery = getValueString(string.Empty, "lottery", xmlDoc, string.Empty);
		Manager._instance.pd.isLottery = int.Parse(strLottery.Split('|')[0]);
		Manager._instance.pd.lotteryTime = strLottery.Split('|')[1].ToString();
		
		//首次死亡后复活
		string strFristdeath = getValueString(string.Empty, "fristResurrection", xmlDoc, string.Empty);
		Manager._instance.pd.isFristResurrection = int.Parse(strFristdeath.Split('|')[0]);
		Manager._instance.pd.fristResurrectionTime = strFristdeath.Split('|')[1].ToString();
		
		//mission
		Manager._instance.pd.setMissionInfo_1(getValueString(string.Empty, "missioninfo_1", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_2(getValueString(string.Empty, "missioninfo_2", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_3(getValueString(string.Empty, "missioninfo_3", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_4(getValueString(string.Empty, "missioninfo_4", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_5(getValueString(string.Empty, "missioninfo_5", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_6(getValueString(string.Empty, "missioninfo_6", xmlDoc, string.Empty));
		Manager._instance.pd.setMissionInfo_7(getValueString(string.Empty, "missioninfo_7", xmlDoc, string.Empty));
		
		Manager._instance.pd.isXinshouPack = getValueInt(Manager._instance.pd.isXinshouPack, "isXinshouPack", xmlDoc, 0);
		
		// Each successful load rewrites the file straight away with the values just read.
		saveShooterData();
	}
	
	private int getValueInt(int val, string key, XmlDocument xmlDoc, int defaultValue)
	{
		// Takes the first element with this tag anywhere in the document; the list indexer yields
		// null when there is none, selecting the default.
		XmlNode node = xmlDoc.GetElementsByTagName(key)[0];
		if(null != node)
		{
			val = int.Parse(node.InnerText);
		}
		else
		{
			val = defaultValue;
		}

		return val;
	}
	private string getValueString(string val, string key, XmlDocument xmlDoc, string defaultValue)
	{
		XmlNode node = xmlDoc.GetElementsByTagName(key)[0];
		if(null != node)
		{
			val = node.InnerText;
		}
		else
		{
			val = defaultValue;
		}
	
		return val;
	}
	private void addElement(XmlDocument xmlDoc, XmlElement ele, string key, string val)
	{
		XmlElement childEle = xmlDoc.CreateElement(key);
		childEle.InnerText = val;
		ele.AppendChild(childEle);
	}
}
