using System.Collections.Generic;

public class ChildMatrixGroup {
	public List<ChildMatrix> matrixList = new List<ChildMatrix>();
	public lineCord lc;	// the move that led to this group, where a move did (MyMathf)

	// the group as text, each child's width, height and rows: the group's identity once sorted
	public string CompressedNumsStr{
		get{
			List<string> strs = new List<string>();
			foreach(ChildMatrix cm in matrixList){
				strs.Add(cm.CompressedNumsStr);
			}
			return string.Join(";",strs);
		}
	}

	// a fixed order, so that the same shapes give the same group
	public void sort(){
		matrixList.Sort((a,b) => string.CompareOrdinal(a.CompressedNumsStr,b.CompressedNumsStr));
	}

	public int PieceCount{
		get{
			int n = 0;
			foreach(ChildMatrix cm in matrixList){
				foreach(int row in cm.compressedNums){
					n += System.Numerics.BitOperations.PopCount((uint)row);
				}
			}
			return n;
		}
	}
}
