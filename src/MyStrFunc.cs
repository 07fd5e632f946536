public class MyStrFunc {
	// the text broken into lines of n characters, for the speech bubbles
	public static string speakingLines(string text,int n){
		string outStr = string.Empty;
		for(int i=0;i<text.Length;i+=n){
			if(i>0){outStr+="\n";}
			outStr+=text.Substring(i,System.Math.Min(n,text.Length-i));
		}
		return outStr;
	}
}
