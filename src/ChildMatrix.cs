using System.Collections.Generic;

// A board, or a group of pieces cut from one. matrix[x-1,y-1] > 0 holds a piece, 0 is crossed out.
public class ChildMatrix {
	public int width;
	public int height;
	public int x;	// the place on the board it was cut from
	public int y;
	public int[,] matrix;
	public int[] compressedNums;	// one per row: bit x-1 set where column x holds a piece
	public int[,] childMatrixId;	// the group of each piece, from 1
	public int childMatrixCount = 0;
	public ChildMatrixGroup currentCMG = new ChildMatrixGroup();	// the groups cut to their boxes, with places
	public ChildMatrixGroup currentTrueCMG = new ChildMatrixGroup();	// the same shapes without places, in a fixed order

	// a and b (3 and 0 at every call) get no behaviour of their own
	public ChildMatrix(int width1,int height1,int x1,int y1,int a,int b,bool isChild){
		width = width1;
		height = height1;
		x = x1;
		y = y1;
		matrix = new int[width,height];
		childMatrixId = new int[width,height];
		compressedNums = new int[height];
		if(!isChild){
			for(int j=1;j<=height;j++){
				compressedNums[j-1] = (1<<width)-1;
			}
		}
	}

	public void decompressIntToMatrix(){
		for(int i=1;i<=width;i++){
			for(int j=1;j<=height;j++){
				matrix[i-1,j-1] = (compressedNums[j-1]>>(i-1))&1;
			}
		}
	}

	// numbers the groups of pieces that touch side by side
	public void regenerateChildMatrixId(){
		childMatrixId = new int[width,height];
		childMatrixCount = 0;
		Stack<int> open = new Stack<int>();
		for(int i=0;i<width;i++){
			for(int j=0;j<height;j++){
				if(matrix[i,j] == 0 || childMatrixId[i,j] > 0){continue;}
				childMatrixCount++;
				childMatrixId[i,j] = childMatrixCount;
				open.Push(i*height+j);
				while(open.Count > 0){
					int c = open.Pop();
					int ci = c/height, cj = c%height;
					int[] ni = {ci-1,ci+1,ci,ci};
					int[] nj = {cj,cj,cj-1,cj+1};
					for(int k=0;k<4;k++){
						if(ni[k] >= 0 && ni[k] < width && nj[k] >= 0 && nj[k] < height && matrix[ni[k],nj[k]] > 0 && childMatrixId[ni[k],nj[k]] == 0){
							childMatrixId[ni[k],nj[k]] = childMatrixCount;
							open.Push(ni[k]*height+nj[k]);
						}
					}
				}
			}
		}
	}

	public void regenerateChildMatrixTotal(){
		regenerateChildMatrixId();
		int n = childMatrixCount;
		int[] minX = new int[n+1], minY = new int[n+1], maxX = new int[n+1], maxY = new int[n+1];
		for(int k=1;k<=n;k++){
			minX[k] = width;
			minY[k] = height;
			maxX[k] = -1;
			maxY[k] = -1;
		}
		for(int i=0;i<width;i++){
			for(int j=0;j<height;j++){
				int k = childMatrixId[i,j];
				if(k == 0){continue;}
				minX[k] = System.Math.Min(minX[k],i);
				minY[k] = System.Math.Min(minY[k],j);
				maxX[k] = System.Math.Max(maxX[k],i);
				maxY[k] = System.Math.Max(maxY[k],j);
			}
		}
		currentCMG = new ChildMatrixGroup();
		currentTrueCMG = new ChildMatrixGroup();
		for(int k=1;k<=n;k++){
			ChildMatrix cm = new ChildMatrix(maxX[k]-minX[k]+1,maxY[k]-minY[k]+1,x+minX[k],y+minY[k],3,0,true);
			ChildMatrix trueCm = new ChildMatrix(cm.width,cm.height,0,0,3,0,true);
			for(int i=minX[k];i<=maxX[k];i++){
				for(int j=minY[k];j<=maxY[k];j++){
					if(childMatrixId[i,j] == k){
						cm.compressedNums[j-minY[k]] |= 1<<(i-minX[k]);
					}
				}
			}
			cm.compressedNums.CopyTo(trueCm.compressedNums,0);
			cm.decompressIntToMatrix();
			trueCm.decompressIntToMatrix();
			currentCMG.matrixList.Add(cm);
			currentTrueCMG.matrixList.Add(trueCm);
		}
		currentTrueCMG.sort();
	}

	// the shape as text: width, height and the rows
	public string CompressedNumsStr{
		get{
			return width+","+height+","+string.Join(",",compressedNums);
		}
	}
}
