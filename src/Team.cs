using System.Xml;
using UnityEngine;

/// <summary>
/// A national team as the teams data describes it: its flag and kit art, its default tactic, its
/// level (0 to 2), whether the lite version opens it, and its pin on the map.
/// </summary>
public class Team {
	public string name;
	public string flag;
	public string tactic;
	public int level;
	public string texture;
	public bool open;
	public float x;
	public float y;
}

public class XMLParser {
	// Reads the teams, in the data's order, from the text asset Resources/teams.
	public static Team[] loadTeams() {
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load("teams", typeof(TextAsset))).text);
		XmlNodeList nodes = doc.GetElementsByTagName("team");
		Team[] teams = new Team[nodes.Count];
		for (int i = 0; i < nodes.Count; i++) {
			XmlElement e = (XmlElement)nodes[i];
			teams[i] = new Team {
				name = e.GetAttribute("name"), flag = e.GetAttribute("flag"), tactic = e.GetAttribute("tactic"),
				level = int.Parse(e.GetAttribute("level")), texture = e.GetAttribute("texture"), open = e.GetAttribute("open") == "true",
				x = float.Parse(e.GetAttribute("x")), y = float.Parse(e.GetAttribute("y"))
			};
		}
		return teams;
	}
}

/// <summary>
/// A formation: a text asset under Resources/newTactics named as the formation, its name on the
/// first line and then the ten outfield players, "x y" a line (x 0..14 across, y 0..15 from the
/// own goal). The native library reads the same bytes, so the format ends after the tenth line.
/// </summary>
public class Tactic {
	public string name;
	public int[] positionsx = new int[10];
	public int[] positionsy = new int[10];

	public static Tactic[] loadTactics() {
		Object[] assets = Resources.LoadAll("newTactics", typeof(TextAsset));
		Tactic[] tactics = new Tactic[assets.Length];
		for (int i = 0; i < assets.Length; i++) {
			string[] lines = ((TextAsset)assets[i]).text.Split('\n');
			tactics[i] = new Tactic { name = lines[0].Trim() };
			for (int j = 0; j < 10; j++) {
				string[] xy = lines[j + 1].Split(' ');
				tactics[i].positionsx[j] = int.Parse(xy[0]);
				tactics[i].positionsy[j] = int.Parse(xy[1]);
			}
		}
		return tactics;
	}
}

public class PlayerTextures {
	// A team's kit, from Resources/kits.
	public static Texture getPlayerTexture(string texture) {
		return Resources.Load("kits/" + texture) as Texture;
	}
}
