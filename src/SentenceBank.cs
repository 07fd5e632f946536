using System.Collections.Generic;
using System.Xml;

// the language pack: one element a sentence, named by its key
public class SentenceBank {
	public static SentenceBank pack = new SentenceBank();
	public Dictionary<string,string> sentences = new Dictionary<string,string>();

	public static void init(){
		pack = new SentenceBank();
	}

	public static void loadFromXml(string xmlStr){
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(xmlStr);
		foreach(XmlNode node in xmlDoc.DocumentElement.ChildNodes){
			if(node is XmlElement){
				// A repeated key keeps the last element's text; comments and text nodes are
				// skipped.
				pack.sentences[node.Name] = node.InnerText;
			}
		}
	}
}
