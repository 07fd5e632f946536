using System.Collections.Generic;

public class CordWithOrderValue {
	public lineCord lc;
	public int orderValue;	// the pieces the move crosses out

	public CordWithOrderValue(lineCord lc1,int orderValue1){
		lc = lc1;
		orderValue = orderValue1;
	}
}

public class MyMathf {
	public static List<ChildMatrixGroup> currentSplitCMGList = new List<ChildMatrixGroup>();

	// every legal move in a child, in its own cords: a straight run of adjacent pieces in a row or column
	public static List<lineCord> getLines(ChildMatrix cm){
		List<lineCord> lines = new List<lineCord>();
		for(int j=1;j<=cm.height;j++){
			for(int i=1;i<=cm.width;i++){
				for(int k=i;k<=cm.width && cm.matrix[k-1,j-1] > 0;k++){
					lines.Add(new lineCord(i,j,k,j,0));
				}
			}
		}
		for(int i=1;i<=cm.width;i++){
			for(int j=1;j<=cm.height;j++){
				for(int k=j+1;k<=cm.height && cm.matrix[i-1,j-1] > 0 && cm.matrix[i-1,k-1] > 0;k++){
					lines.Add(new lineCord(i,j,i,k,0));
				}
			}
		}
		return lines;
	}

	// the group after a line is crossed out in its i-th child: only that child is cut again
	public static ChildMatrixGroup crossLine(ChildMatrixGroup cmg,int i,lineCord line){
		ChildMatrix cm = cmg.matrixList[i];
		ChildMatrix rest = new ChildMatrix(cm.width,cm.height,cm.x,cm.y,3,0,true);
		cm.compressedNums.CopyTo(rest.compressedNums,0);
		for(int xx=line.x1;xx<=line.x2;xx++){
			for(int yy=line.y1;yy<=line.y2;yy++){
				rest.compressedNums[yy-1] &= ~(1<<(xx-1));
			}
		}
		rest.decompressIntToMatrix();
		rest.regenerateChildMatrixTotal();
		ChildMatrixGroup moved = new ChildMatrixGroup();
		moved.matrixList.AddRange(cmg.matrixList);
		moved.matrixList.RemoveAt(i);
		moved.matrixList.AddRange(rest.currentCMG.matrixList);
		moved.sort();
		moved.lc = new lineCord(cm.x+line.x1,cm.y+line.y1,cm.x+line.x2,cm.y+line.y2,0);
		return moved;
	}

	// the groups that every legal move leads to, each with its move in board cords
	public static List<ChildMatrixGroup> getMovedMatrixGroup(ChildMatrixGroup cmg){
		List<ChildMatrixGroup> movedList = new List<ChildMatrixGroup>();
		for(int i=0;i<cmg.matrixList.Count;i++){
			foreach(lineCord line in getLines(cmg.matrixList[i])){
				movedList.Add(crossLine(cmg,i,line));
			}
		}
		return movedList;
	}

	public static List<ChildMatrixGroup> getSplitMatrixGroup(ChildMatrixGroup cmg){
		return getMovedMatrixGroup(cmg).FindAll(moved => moved.matrixList.Count > cmg.matrixList.Count);
	}

	// every legal move not known to lose: not the last piece, and no answer into one of the robot's skills
	public static List<CordWithOrderValue> checkNewSkill(ChildMatrix board){
		AIPack ai = AIBank.AI[AvatarBank.faceId-1];
		HashSet<int> skillPieces = new HashSet<int>();
		foreach(SkillBank sb in ai.skillBankList){
			foreach(ChildMatrixGroup skill in sb.skillList){
				skillPieces.Add(skill.PieceCount);
			}
		}
		int total = board.currentCMG.PieceCount;
		List<CordWithOrderValue> CWOVList = new List<CordWithOrderValue>();
		foreach(ChildMatrixGroup moved in getMovedMatrixGroup(board.currentCMG)){
			if(moved.matrixList.Count == 0){continue;}
			int left = moved.PieceCount;
			if(!hasMoveIntoSkill(moved,left,skillPieces,ai)){
				CWOVList.Add(new CordWithOrderValue(moved.lc,total-left));
			}
		}
		return CWOVList;
	}

	// only the answers that leave as many pieces as some skill holds are cut and compared
	static bool hasMoveIntoSkill(ChildMatrixGroup cmg,int pieces,HashSet<int> skillPieces,AIPack ai){
		for(int i=0;i<cmg.matrixList.Count;i++){
			foreach(lineCord line in getLines(cmg.matrixList[i])){
				if(!skillPieces.Contains(pieces-(line.x2-line.x1)-(line.y2-line.y1)-1)){continue;}
				ChildMatrixGroup next = crossLine(cmg,i,line);
				int n = next.matrixList.Count;
				if(n > 0 && n <= ai.skillBankList.Length && ai.skillBankList[n-1].isSkill(next)){return true;}
			}
		}
		return false;
	}
}
