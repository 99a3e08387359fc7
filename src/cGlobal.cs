/*
 * Static state shared across scenes: the two flags of the next match, match timing, round and
 * score carry-over, and the championship. The championship is saved to and loaded from save.xml
 * under the persistent data path. Match flags are drawn at random on first access unless setTeam
 * fills them, and the time scale defaults to a 20-minute match on first read.
 * createGlobalObjectsAndLoadData creates the helper objects and loads the save once per run.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class cGlobal
{
    /// <summary>
    /// Flag indices run from 0 to m_numTeams-1, and sprite names add one, giving z_flag1 to
    /// z_flag78.
    /// </summary>
    public static int m_numTeams                = 78;

    public static bool m_isNeedShowHelp         = true;     //Экран подсказок
    public static bool m_isChampionshipMatch    = false;    //Режим чемпионата

	/// <summary>
	/// Two flag indices: [0] is the player or local side and [1] is the opponent.
	/// </summary>
	private static int[]    m_teams = null;
    /// <summary>
    /// A value of 0 means not yet set. getTimeScale then falls back to a 20-minute match.
    /// </summary>
    private static float    m_timeScale;
    public static int       m_curRound = 1;
    public static int       m_scoreTeam1;
    public static int       m_scoreTeam2;


    public static cChampionshipData m_champData                 = new cChampionshipData();      //чемпионат из сохранённой игры
    private static bool m_isDataLoaded                          = false;                        //загружены данные или нет
    public static bool m_isActivateChampMenuAfterGame           = false;
    
    static cGlobal() {
        m_timeScale = 0.0f;
    }

	public static int getTeam(int index) {
		// The first access through either getter or setter draws a random pair of distinct flags.
		if(m_teams == null) {
			setRandomTeams();
		}
		return m_teams[index];
	}

	public static void setTeam(int index, int teamIndex) {
		if(m_teams == null) {
			setRandomTeams();
		}
		m_teams[index] = teamIndex;
	}

	/// <summary>
	/// Redraws team2 until it differs from team1, so the pair never shares a flag. Int Random.Range
	/// excludes the upper bound, giving 0 to 77.
	/// </summary>
	public static void setRandomTeams()	{
        int team1               = Random.Range(0, m_numTeams);
        int team2               = team1;
        while(team1 == team2) {
            team2               = Random.Range(0, m_numTeams);
        }
        m_teams = new int[]{team1, team2};
	}

    public static float getTimeScale()  {
        if(m_timeScale == 0.0f) {
            setTimeScaleFromMatchDuration(20.0f);
        }
        return m_timeScale;
    }

    public static void setTimeScaleFromMatchDuration(float matchDuration) {
        // Match time is 90 units. A 20-minute match gives a scale of 4.5, and getMatchDuration gives
        // 90/4.5 = 20.
        m_timeScale         = 90 / matchDuration;
    }

    public static float getMatchDuration() {
        return 90.0f / getTimeScale();
    }

    public static void saveGame() {
        // Opening the writer on the path replaces any existing save rather than appending to it.
        StreamWriter writer = new StreamWriter(getSaveFileName());
        writer.WriteLine("<?xml version='1.0' encoding='windows-1251' ?>");
        writer.WriteLine("<data>");
        if(m_champData != null) {
            writer.Write(m_champData.getSaveData());
        }
        writer.WriteLine("</data>");

        writer.Close();
    }

    public static void loadGame() {
        // Runs at most once per process; the flag is set before reading, so a failed load is not
        // retried.
        if(m_isDataLoaded) return;
        m_isDataLoaded      = true;

        StreamReader reader;
        try {
            reader          = new StreamReader(getSaveFileName());
        }
        catch(FileNotFoundException) {
            saveGame();
            return;
        }
        catch(System.IO.IsolatedStorage.IsolatedStorageException) {
            saveGame();
            return;
        }
        
        string allData      = string.Empty;
        while(!reader.EndOfStream)  {
            allData         += reader.ReadLine() + "\n";
        }
        reader.Close();
        
        XmlDocument doc     = new XmlDocument();
        // With no resolver, external DTDs and entities are not fetched.
        doc.XmlResolver     = null;
        doc.LoadXml(allData);
        
        //Разбор структуры XML документа
        int teamIndex           = 0;
        XmlNodeList xmlData     = doc.GetElementsByTagName("data");
        // Team elements fill slots 0, 1, 2 and so on in file order, matching the order getSaveData
        // writes. Unknown attributes are ignored, and absent ones keep their defaults.
        foreach (XmlNode node in xmlData[0].ChildNodes)
        {
            if(node.NodeType == XmlNodeType.Comment)    {
                // do nothing
            }
            else if(node.Name == "champPhase") {
                m_champData.m_phase     = (cChampionshipData.ePHASE)(int.Parse(node.InnerText));
            }
            else if(node.Name == "team")
            {
                if(m_champData.m_teams == null) {
                    // The array has 24 slots, so the file may hold at most 24 team elements.
                    m_champData.m_teams = new cChampionshipTeam[24];
                }
                m_champData.m_teams[teamIndex]  = new cChampionshipTeam();
                for (int i = 0; i < node.Attributes.Count; i++)
                {
                    if (node.Attributes[i].Name == "flag") {
                        m_champData.m_teams[teamIndex].m_flagIndex          = int.Parse(node.Attributes[i].InnerText);
                    }
                    else if(node.Attributes[i].Name == "preScore") {
                        m_champData.m_teams[teamIndex].m_preScore           = int.Parse(node.Attributes[i].InnerText);
                    }
                    else if(node.Attributes[i].Name == "passTo4") {
                        m_champData.m_teams[teamIndex].m_isPassTo4          = bool.Parse(node.Attributes[i].InnerText);
                    }
                    else if(node.Attributes[i].Name == "passToHalfFinal") {
                        m_champData.m_teams[teamIndex].m_isPassToHalfFinal  = bool.Parse(node.Attributes[i].InnerText);
                    }
                    else if(node.Attributes[i].Name == "passToFinal") {
                        m_champData.m_teams[teamIndex].m_isPassToFinal      = bool.Parse(node.Attributes[i].InnerText);
                    }
                }
                teamIndex++;
            }
        }
    }

    private static string getSaveFileName() {
        return Application.persistentDataPath + "/save.xml";
    }


    /** Создать объекты и загрузить сохранения */
    public static void createGlobalObjectsAndLoadData() {
        // The lookup by name keeps repeated calls from adding a second listener or screenshot
        // object.
        if(GameObject.Find("#QuitListener") == null)    {
            GameObject quitListener     = new GameObject();
            quitListener.name           = "#QuitListener";
            quitListener.AddComponent<cQuitListener>();
        }
        if(GameObject.Find("#ScreenshotMaker") == null) {
            GameObject screenshoter     = new GameObject();
            screenshoter.name           = "#ScreenshotMaker";
            screenshoter.AddComponent<cScreenshoter>();
        }
        loadGame();
    }
}
