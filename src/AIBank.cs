/*
 * Holds eight per-face AI packs and saves each one as an XML string in PlayerPrefs, under a key
 * built from its 1-based face id. An AIPack tracks rank score, experience and play counters, plus
 * 41 skill banks indexed by a group's matrix count minus one. During play, tryUseSkill and
 * checkIsBeenSkilled pick a bank from the size of GameStatus.mainMatrix.currentTrueCMG. addSkill
 * stores a copy of that group, grants experience and saves. Level and the experience properties
 * read static tables that generateExpTable must fill first.
 */
using UnityEngine;
using System.Xml;

public class AIBank {

	/// <summary>
	/// Indexed by faceId-1; the slots stay null until init runs.
	/// </summary>
	public static AIPack[] AI=new AIPack[8];

	public static void init(){
		for(int i=1;i<=8;i++){
			AI[i-1]=new AIPack();
		}
		// Only the first four packs get these three values; packs five to eight keep zero for all
		// three.
		AI[0].orderValue=70;
		AI[0].insideValue=50;
		AI[0].deepValue=50;
		
		AI[1].orderValue=40;
		AI[1].insideValue=30;
		AI[1].deepValue=80;

		AI[2].orderValue=0;
		AI[2].insideValue=50;
		AI[2].deepValue=50;

		AI[3].orderValue=100;
		AI[3].insideValue=50;
		AI[3].deepValue=50;
	}
	/// <summary>
	/// faceId is 1-based, and the stored string is rebuilt from the pack's current fields on every
	/// call.
	/// </summary>
	public static void saveAI(int faceId){
		PlayerPrefs.SetString("AISkillBank_"+faceId.ToString(),AI[faceId-1].AISkillXMLString);
	}
	public static void loadAI(int faceId){
		// A missing key leaves the freshly built pack as it is. Any parse failure is swallowed, so
		// fields assigned before the failing tag keep their loaded values.
		if(PlayerPrefs.HasKey("AISkillBank_"+faceId.ToString())){
			try{
				AI[faceId-1].loadFromXml(PlayerPrefs.GetString("AISkillBank_"+faceId.ToString()));
			}
			catch{
			}
		}
	}
}
public class AIPack {
	public int exp=0;
	public int score=0;

	public int orderValue=0;
	public int insideValue=0;
	public int deepValue=0;

	public int growthPct=0;

	public int pvcCount=0;
	public int cvcCount=0;
	public int selfPlayCount=0;

	public float totalPlayTime=0f;

	/// <summary>
	/// Bank k holds skills for groups of k+1 matrices, so the 41 banks cover group sizes 1 to 41.
	/// </summary>
	public SkillBank[] skillBankList=new SkillBank[41];

	/// <summary>
	/// Shared by all packs. Index i of the per-upgrade table is the exp needed to go from level i
	/// to i+1, and index i of the total table is the cumulative exp needed to reach level i+1.
	/// </summary>
	public static int[]expNeedPerUpgradeTable=new int[100];
	public static int[]expNeedTotalTable=new int[100];
	public static int maxLevel=100;



	public AIPack(){init();}
	/// <summary>
	/// Every 100 points is one rank, capped at 7 from 600 upward; for example, a score of 250 gives
	/// 250/100+1 = 3.
	/// </summary>
	public int Rank{
		get{
			if(score>=600){
				return 7;
			}else{
				return score/100+1;
			
			}
		}
	}
	/// <summary>
	/// Gains grow with the opponent's rank relative to this one: +1 for three ranks below, up to
	/// +20 for two or more above. An opponent four or more below gives nothing, and nothing is
	/// gained at rank 7. Example: rank 3 beating rank 4 adds 15.
	/// </summary>
	public void addScore(int enemyRank){
		if(Rank>=7){
			return;
		}else{
			if(enemyRank==Rank-3){
				score+=1;
			}
			else if(enemyRank==Rank-2){
				score+=3;
			}
			else if(enemyRank==Rank-1){
				score+=7;
			}
			else if(enemyRank==Rank){
				score+=10;
			}
			else if(enemyRank==Rank+1){
				score+=15;
			}
			else if(enemyRank>=Rank+2){
				score+=20;
			}
		}
		// Saves whichever pack AvatarBank.faceId selects, which need not be this instance.
		AIBank.saveAI(AvatarBank.faceId);
	}
	public void lostScore(int enemyRank){
		// Rank 1 never loses points, and the largest loss is 20. A score starting at 100 or more
		// therefore cannot drop below 80 and never turns negative.
		if(Rank<=1){
			return;
		}else{
			// Losing to a weaker opponent costs the most: -20 for two or more ranks below, down to
			// -1 for three above. An opponent four or more above costs nothing.
			if(enemyRank<=Rank-2){
				score-=20;
			}
			else if(enemyRank==Rank-1){
				score-=15;
			}
			else if(enemyRank==Rank){
				score-=10;
			}
			else if(enemyRank==Rank+1){
				score-=7;
			}
			else if(enemyRank==Rank+2){
				score-=3;
			}
			else if(enemyRank==Rank+3){
				score-=1;
			}

		}
		AIBank.saveAI(AvatarBank.faceId);
	}
	public int RemainScore{
		get{
			// Progress within the current rank; for example, 250 gives 50.
			return score%100;
		}
	}
	public int ChessPoint{
		get{
			return exp+5;
		}
	}
	/// <summary>
	/// Must run before Level, CurrentExp or CurrentExpMax are read. While both tables are still
	/// zero, Level reports maxLevel and the other two report 0. Example: per-upgrade entries 1, 2
	/// and 3 are 5, 10 and 15, so the totals are 5, 15 and 30.
	/// </summary>
	public static void generateExpTable(){
		expNeedPerUpgradeTable[0]=0;
		expNeedTotalTable[0]=0;
		for(int i=2;i<=maxLevel;i++){
			expNeedPerUpgradeTable[i-1]=(i-1)*5;
			expNeedTotalTable[i-1]=expNeedTotalTable[i-2]+expNeedPerUpgradeTable[i-1];
		}
	}
	public int Level{
		get{
			// Finds i with total[i-1] <= exp < total[i]; exp 20 lies between 15 and 30, so the
			// level is 3. Exp at or above the last threshold, 24750, falls through to maxLevel.
			for(int i=1;i<=maxLevel-1;i++){
				if(exp>=expNeedTotalTable[i-1]&&exp<expNeedTotalTable[i]){
					return i;
				}
			}
			return maxLevel;
		}
	}
	public int CurrentExp{
		get{
			for(int i=1;i<=maxLevel-1;i++){
				if(exp>=expNeedTotalTable[i-1]&&exp<expNeedTotalTable[i]){
					// Exp gained inside the current level; for example, 20-15 = 5.
					return exp-expNeedTotalTable[i-1];
				}
			}
			return 0;
		}
	}
	public int CurrentExpMax{
		get{
			for(int i=1;i<=maxLevel-1;i++){
				if(exp>=expNeedTotalTable[i-1]&&exp<expNeedTotalTable[i]){
					// Size of the current level's step; for example, level 3 gives per-upgrade[3]
					// = 15. At maxLevel, both this and CurrentExp return 0.
					return expNeedPerUpgradeTable[i];
				}
			}
			return 0;
		}
	}

	public void initAI(){
		for(int i=1;i<=41;i++){
			skillBankList[i-1]=new SkillBank();
		}
		initMostBasicMatrix();
	}
	public void initMostBasicMatrix(){
		// Seeds only the even-indexed banks (odd group sizes 1, 3, ... 41) with one skill each.
		// Each skill is a group of i 1x1 matrices whose single compressed number is 1.
		for(int i=1;i<=41;i+=2){
			skillBankList[i-1].skillList.Add(new ChildMatrixGroup());
			for(int n=1;n<=i;n++){
				skillBankList[i-1].skillList[0].matrixList.Add(new ChildMatrix(1,1,0,0,3,0,true));
				skillBankList[i-1].skillList[0].matrixList[n-1].compressedNums[0]=1;
			}
		}
	}

	public void loadFromXml(string xmlStr){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlStr);
		// A save whose version differs from GameStatus.currentSaveSlotVersion is ignored entirely,
		// and the pack keeps its current values. A missing tag throws to the caller.
		int tmpSaveSlotVersion=int.Parse(xmlDoc.GetElementsByTagName("saveSlotVersion")[0].InnerText);
		if(tmpSaveSlotVersion==GameStatus.currentSaveSlotVersion){
			exp=int.Parse(xmlDoc.GetElementsByTagName("exp")[0].InnerText);
			score=int.Parse(xmlDoc.GetElementsByTagName("score")[0].InnerText);

			growthPct=int.Parse(xmlDoc.GetElementsByTagName("growthPct")[0].InnerText);
			
			pvcCount=int.Parse(xmlDoc.GetElementsByTagName("pvcCount")[0].InnerText);
			cvcCount=int.Parse(xmlDoc.GetElementsByTagName("cvcCount")[0].InnerText);
			selfPlayCount=int.Parse(xmlDoc.GetElementsByTagName("selfPlayCount")[0].InnerText);

			totalPlayTime=float.Parse(xmlDoc.GetElementsByTagName("totalPlayTime")[0].InnerText);


			// Each bank is read from the i-th skillList element in document order. A bank that
			// fails is logged with its index and skipped, so later banks still load.
			for(int i=1;i<=41;i++){
				try{
					skillBankList[i-1].loadFromXml(xmlDoc.GetElementsByTagName("skillList")[i-1].OuterXml);
				}
				catch{
					Debug.Log("在第"+i+"系技能组的读取过程中发生了错误");
				}
			}
		}else{
		}
	}
	public string AISkillXMLString{
		get{
			string outStr="<AIS>";
			outStr+="<saveSlotVersion>"+GameStatus.currentSaveSlotVersion+"</saveSlotVersion>";
			outStr+="<exp>"+exp+"</exp>";
			outStr+="<score>"+score+"</score>";
			
			outStr+="<growthPct>"+growthPct+"</growthPct>";
			
			outStr+="<pvcCount>"+pvcCount+"</pvcCount>";
			outStr+="<cvcCount>"+cvcCount+"</cvcCount>";
			outStr+="<selfPlayCount>"+selfPlayCount+"</selfPlayCount>";

			outStr+="<totalPlayTime>"+totalPlayTime+"</totalPlayTime>";
			// Banks are written in index order, which is how loadFromXml maps the i-th skillList
			// element back to bank i-1.
			for(int i=1;i<=41;i++){
				outStr+=skillBankList[i-1].skillListXMLString;
			}

			outStr+="</AIS>";
			return outStr;
		}
	}

	public void init(){
		initAI ();
	}

	public lineCord tryUseSkill(){
		// Tries banks for sizes one below the current count, equal to it and up to two above,
		// using modes 1, 2 and 3; the first result with x1 > 0 wins. Groups above 41 have no bank.
		// Example: count 40 tries banks 38, 39 and 40, because the count+1 and count+2 steps are
		// guarded out.
		if(GameStatus.mainMatrix.currentTrueCMG.matrixList.Count<=41){
			lineCord tmp;

			if(GameStatus.mainMatrix.currentTrueCMG.matrixList.Count>1){
				tmp=skillBankList[GameStatus.mainMatrix.currentTrueCMG.matrixList.Count-2].tryUseSkill(1);
				if(tmp.x1>0){return tmp;}
			}
			//for two
			tmp=skillBankList[GameStatus.mainMatrix.currentTrueCMG.matrixList.Count-1].tryUseSkill(2);
			if(tmp.x1>0){return tmp;}
			
			//for 3
			if(GameStatus.mainMatrix.currentTrueCMG.matrixList.Count<41){
				
				// Before each mode-3 attempt, the shared MyMathf.currentSplitCMGList is recomputed
				// from currentCMG, not from currentTrueCMG.
				MyMathf.currentSplitCMGList=MyMathf.getSplitMatrixGroup(GameStatus.mainMatrix.currentCMG);
				tmp=skillBankList[GameStatus.mainMatrix.currentTrueCMG.matrixList.Count].tryUseSkill(3);
				if(tmp.x1>0){
					return tmp;
				}

			}
			if(GameStatus.mainMatrix.currentTrueCMG.matrixList.Count<40){
				
				MyMathf.currentSplitCMGList=MyMathf.getSplitMatrixGroup(GameStatus.mainMatrix.currentCMG);
				tmp=skillBankList[GameStatus.mainMatrix.currentTrueCMG.matrixList.Count+1].tryUseSkill(3);
				if(tmp.x1>0){
					return tmp;
				}
			}
			if(GameStatus.mainMatrix.currentTrueCMG.matrixList.Count<39){
				
				MyMathf.currentSplitCMGList=MyMathf.getSplitMatrixGroup(GameStatus.mainMatrix.currentCMG);
				tmp=skillBankList[GameStatus.mainMatrix.currentTrueCMG.matrixList.Count+2].tryUseSkill(3);
				if(tmp.x1>0){
					return tmp;
				}
			}

			// An all-zero lineCord means no skill matched.
			return new lineCord(0,0,0,0,0);
		}else{
			return new lineCord(0,0,0,0,0);
		}
	}
	public bool checkIsBeenSkilled(ChildMatrix mainMatrix){
		return skillBankList[mainMatrix.currentTrueCMG.matrixList.Count-1].checkIsSkilled(mainMatrix);
	}
	public void addSkill(ChildMatrix mainMatrix){
		ChildMatrixGroup cmg=new ChildMatrixGroup();
		int preLv=0;
		int curLv=0;
		// Builds a fresh copy of every matrix, copying one compressed number per row (height
		// entries), so the stored skill holds new matrices rather than the live board's.
		for(int i=1;i<=mainMatrix.currentTrueCMG.matrixList.Count;i++){
			cmg.matrixList.Add(new ChildMatrix(mainMatrix.currentTrueCMG.matrixList[i-1].width,mainMatrix.currentTrueCMG.matrixList[i-1].height,0,0,3,0,true));
			for(int ii=1;ii<=mainMatrix.currentTrueCMG.matrixList[i-1].height;ii++){
				cmg.matrixList[i-1].compressedNums[ii-1]=mainMatrix.currentTrueCMG.matrixList[i-1].compressedNums[ii-1];
			}
		}
		Debug.Log(cmg.CompressedNumsStr);
		skillBankList[mainMatrix.currentTrueCMG.matrixList.Count-1].addSkill(cmg);
		GameStatus.textBulletList.Add(new TextBullet("【"+SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString()+"】"+SentenceBank.pack.sentences["msg_getNewSkill"].ToString(),GameStatus.getBulletTextRect(8),Color.black,80f));

		// Experience equal to the group's matrix count goes to the selected face's pack. Comparing
		// Level before and after decides the level-up message; for example, count 3 takes exp 13
		// (level 2) to 16 (level 3).
		preLv=AIBank.AI[AvatarBank.faceId-1].Level;
		AIBank.AI[AvatarBank.faceId-1].exp+=mainMatrix.currentTrueCMG.matrixList.Count;
		curLv=AIBank.AI[AvatarBank.faceId-1].Level;

		if(curLv>preLv){
			GameStatus.textBulletList.Add(new TextBullet("【"+SentenceBank.pack.sentences[AvatarBank.CurrentSkinNameKey].ToString()+"】"+SentenceBank.pack.sentences["msg_levelUp"].ToString()+curLv.ToString(),GameStatus.getBulletTextRect(8),Color.black,80f));
		}
		GameStatus.aiInfoChanged=true;
		AIBank.saveAI(AvatarBank.faceId);
	}
}
