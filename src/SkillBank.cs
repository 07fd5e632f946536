using System.Collections.Generic;
using System.Xml;

// Positions known to lose for the side to move, all of one number of groups (AIPack.skillBankList[k-1] holds k).
public class SkillBank {
	public List<ChildMatrixGroup> skillList = new List<ChildMatrixGroup>();

	/// <summary>
	/// Groups match by their CompressedNumsStr alone, by a linear scan.
	/// </summary>
	public bool isSkill(ChildMatrixGroup cmg){
		string str = cmg.CompressedNumsStr;
		foreach(ChildMatrixGroup skill in skillList){
			if(skill.CompressedNumsStr == str){return true;}
		}
		return false;
	}

	public bool checkIsSkilled(ChildMatrix board){
		return isSkill(board.currentTrueCMG);
	}

	public void addSkill(ChildMatrixGroup cmg){
		if(!isSkill(cmg)){
			skillList.Add(cmg);
		}
	}

	// a legal move on the main board into one of these skills; kind 1: it crosses out a whole group,
	// kind 2: it leaves its group one group, kind 3: it splits a group (MyMathf.currentSplitCMGList)
	public lineCord tryUseSkill(int kind){
		ChildMatrixGroup board = GameStatus.mainMatrix.currentCMG;
		List<ChildMatrixGroup> movedList = kind == 3 ? MyMathf.currentSplitCMGList : MyMathf.getMovedMatrixGroup(board);
		foreach(ChildMatrixGroup moved in movedList){
			// With 3 groups on the board, kind 1 keeps moves leaving 2 groups and kind 2 keeps
			// those leaving 3. Kind 3 is not filtered.
			if(kind != 3 && moved.matrixList.Count != board.matrixList.Count+kind-2){continue;}
			if(isSkill(moved)){return moved.lc;}
		}
		// All zeros when no candidate lands on a skill.
		return new lineCord(0,0,0,0,0);
	}

	public string skillListXMLString{
		get{
			string outStr = "<skillList>";
			foreach(ChildMatrixGroup skill in skillList){
				outStr += "<skill>"+skill.CompressedNumsStr+"</skill>";
			}
			return outStr+"</skillList>";
		}
	}

	public void loadFromXml(string xmlStr){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlStr);
		// Loading replaces the list; it does not merge.
		skillList.Clear();
		foreach(XmlNode node in xmlDoc.GetElementsByTagName("skill")){
			ChildMatrixGroup cmg = new ChildMatrixGroup();
			foreach(string cmStr in node.InnerText.Split(';')){
				string[] nums = cmStr.Split(',');
				// Each group reads as "a,b,r1..rN": a and b go to the constructor, then one number
				// per row of cm.height. "2,2,3,3" gives rows 3 and 3.
				ChildMatrix cm = new ChildMatrix(int.Parse(nums[0]),int.Parse(nums[1]),0,0,3,0,true);
				for(int j=1;j<=cm.height;j++){
					cm.compressedNums[j-1] = int.Parse(nums[j+1]);
				}
				cm.decompressIntToMatrix();
				cmg.matrixList.Add(cm);
			}
			// Through addSkill, so a skill repeated in the XML is kept once.
			addSkill(cmg);
		}
	}

	public string getOutputSkillList(){
		string outStr = string.Empty;
		foreach(ChildMatrixGroup skill in skillList){
			outStr += "["+skill.CompressedNumsStr+"]";
		}
		return outStr+"\n";
	}
}
