/*
 * Keeps the selected skin (faceId) and chess piece (chessId), both 1-based, and records which of
 * the 8 skins and 16 pieces are unlocked. The prefix arrays turn the current selection into text
 * keys, such as the skin name key that AIPack.addSkill looks up. Unlock flags are saved as one XML
 * string in PlayerPrefs and read back only when the stored version matches
 * GameStatus.currentSaveSlotVersion.
 */
using UnityEngine;
using System.Xml;
public class AvatarBank {
	
	public static int faceId=1;
	public static string[]skinPre=new string[8];

	public static int equipInt=0;

	public static int chessId=2;
	public static string[]chessPre=new string[16];
	public static int[]onePid=new int[16];
	public static int[]zeroPid=new int[16];
	public static startEndCord[]chessSoundId=new startEndCord[16];

	public static bool[] hasGetChess=new bool[16];
	public static bool[] hasGetSkin=new bool[8];

	public static int faceCount=1;



	/// <summary>
	/// Fills the prefixes that the key properties index with faceId-1 and chessId-1. Only the first
	/// two skins and pieces start unlocked, and loadCollectState may then overwrite these flags.
	/// </summary>
	public static void init(){
		skinPre[0]="purplemathAI";
		skinPre[1]="huanyue";
		skinPre[2]="shitou";
		skinPre[3]="policeman";
		skinPre[4]="chuxuguan";
		skinPre[5]="baishu";
		skinPre[6]="huangshuyue";
		skinPre[7]="zitianchou";

		chessPre[0]="black";
		chessPre[1]="white";
		chessPre[2]="star";
		chessPre[3]="circle";
		chessPre[4]="square";
		chessPre[5]="blind";
		chessPre[6]="musicBox";
		chessPre[7]="woman";
		chessPre[8]="chalk";
		chessPre[9]="pandora";
		chessPre[10]="bubble";
		chessPre[11]="mxylc";
		chessPre[12]="nail";
		chessPre[13]="battery";
		chessPre[14]="wifi";
		chessPre[15]="coin";

		hasGetSkin [0] = true;
		hasGetSkin [1] = true;


		hasGetChess [0] = true;
		hasGetChess [1] = true;
	}
	public static string CurrentSkinNameKey{
		get{
			return "skinName_"+skinPre[faceId-1];
		}
	}
	public static string CurrentSkinWordsKeyPre{
		get{
			return "AIWords_"+skinPre[faceId-1];
		}
	}
	public static string CurrentChessNameKey{
		get{
			return "chess_"+chessPre[chessId-1];
		}
	}
	public static string CurrentChessActionKey{
		get{
			return "confirmAction_"+chessPre[chessId-1];
		}
	}

	/// <summary>
	/// Counts unlocked pieces by scanning all 16 flags.
	/// </summary>
	public static int GetChessCount{
		get{
			int tmpInt=0;
			for(int i=1;i<=16;i++){
				if(hasGetChess[i-1]){tmpInt++;}
			}
			return tmpInt;
		}
	}
	public static int GetSkinCount{
		get{
			int tmpInt=0;
			for(int i=1;i<=8;i++){
				if(hasGetSkin[i-1]){tmpInt++;}
			}
			return tmpInt;
		}
	}



	public static void SaveCollectState(){
		PlayerPrefs.SetString("_collectStateSave",CollectStateXMLString);
	}

	public static void loadCollectState(){
		if (PlayerPrefs.HasKey("_collectStateSave"))
		{try{loadFromXml(PlayerPrefs.GetString("_collectStateSave"));}catch{}
			
		}
	}
	public static string CollectStateXMLString{
		get{
			string outputString="<collectState>";
			outputString+="<saveSlotVersion>"+GameStatus.currentSaveSlotVersion+"</saveSlotVersion>";
			// Writes all 8 skin flags, then all 16 chess flags, as bool text that bool.Parse reads
			// back in the same order.
			for(int i=0;i<8;i++){
				outputString+="<skin>"+hasGetSkin[i]+"</skin>";
			}
			for(int i=0;i<16;i++){
				outputString+="<chess>"+hasGetChess[i]+"</chess>";
			}
			outputString+="</collectState>";
			return outputString;
		}
	}
	public static void loadFromXml(string xmlStr){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlStr);
		int tmpSaveSlotVersion=int.Parse(xmlDoc.GetElementsByTagName("saveSlotVersion")[0].InnerText);
		
		// A mismatched version leaves every flag untouched.
		if(tmpSaveSlotVersion==GameStatus.currentSaveSlotVersion){
			// Flags are read by position; a failure partway keeps the flags already set and leaves
			// the rest unchanged.
			try{
				for(int i=0;i<8;i++){
					hasGetSkin[i]=bool.Parse(xmlDoc.GetElementsByTagName("skin")[i].InnerText);
				}
				for(int i=0;i<16;i++){
					hasGetChess[i]=bool.Parse(xmlDoc.GetElementsByTagName("chess")[i].InnerText);
				}
				
			}
			
			catch{
			}
		}else{
		}
	}
}
