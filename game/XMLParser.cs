/*
 * Loads game data from XML through a native XMLLogic library, which holds a cursor over a document
 * set up by initXML. The C# side moves that cursor with the imported calls and reads node names
 * and attribute values into one shared 1024-byte buffer, decoded as ASCII. Team lists come from
 * countries.xml in persistentDataPath, which is seeded from a resource on first use, and they
 * replace GlobalData.teams; saveTeams writes them back by joining each team's XML. Cup state is
 * read by a fixed walk over the nested nodes. StartEncoders must run before any byte/string
 * conversion.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class XMLParser : MonoBehaviour
{
    static string xml = string.Empty;
    /// <summary>
    /// Every native read writes into this buffer and returns a length, so each value must be
    /// decoded before the next call overwrites it.
    /// </summary>
    static byte[] result = new byte[1024];

    #region DLLImport from XMLLogic
	[DllImport("XMLLogic")]
	private static extern bool asciende ();
	
	[DllImport("XMLLogic")]
	private static extern int getValor (byte[] atributeName, int atributeLength, byte[] result); 
	
	[DllImport("XMLLogic")]
	private static extern int getNombre (byte[] result);
	
	[DllImport("XMLLogic")]
	private static extern bool desciende ();
	
	[DllImport("XMLLogic")]
	private static extern bool avanza ();
	
	[DllImport("XMLLogic")]
	private static extern bool initXML (byte[] xml, int length);

	[DllImport("XMLLogic")]
	private static extern bool goToChild (byte[] name, int length);

	[DllImport("XMLLogic")]
	private static extern bool goToNextChild ();

	[DllImport("XMLLogic")]
	private static extern int getValue (byte[] atributeName, int atributeLength, byte[] result); 

	[DllImport("XMLLogic")]
	private static extern bool goToParent ();

	[DllImport("XMLLogic")]
	private static extern void goToRoot ();

	[DllImport("XMLLogic")]
	private static extern int getChildName (byte[] result); 

	[DllImport("XMLLogic")]
	private static extern bool goDeep ();
    #endregion

    /// <summary>
    /// Both are ASCII encoders created together in StartEncoders; until then the helpers below
    /// throw a NullReferenceException.
    /// </summary>
    private static System.Text.ASCIIEncoding enc = null;
    private static System.Text.ASCIIEncoding encoding = null;
    private static byte[] StrToByteArray(string str)
    {
        return encoding.GetBytes(str);
    }
    /// <summary>
    /// Decodes the whole buffer, then cuts it to size, so leftover bytes from earlier reads are
    /// dropped; a size over 1024 makes Substring throw.
    /// </summary>
    private static string ByteArrayToStr(byte[] dBytes, int size)
    {
        return enc.GetString(dBytes).Substring(0, size);
    }
    private static byte[] loadXML(string fileName)
    {
        TextAsset asset = (TextAsset)Resources.Load(fileName, typeof(TextAsset));
        return asset.bytes;
    }

    private static void StartEncoders()
    {
        if (enc == null) {
            enc = new System.Text.ASCIIEncoding();
            encoding = new System.Text.ASCIIEncoding();
        }
    }

    public static void saveTeams()
    {
        string strXML = "<countries>";
        foreach (Team team in GlobalData.teams) {
            strXML += team.getXML();
        }
        strXML += "</countries>";

        // Overwrites countries.xml, the same file loadTeams reads when no index is given.
        System.IO.File.WriteAllText(Application.persistentDataPath+"/countries.xml", strXML);
    }
    public static Team[] loadTeams()
    {
        return loadTeams(string.Empty);
    }
    /// <summary>
    /// Only the base countries.xml is seeded from the "db/countries" resource; a non-empty index
    /// reads countries&lt;index&gt;.xml, which must already exist or ReadAllBytes throws.
    /// </summary>
    public static Team[] loadTeams(string index)
    {
        StartEncoders();

        if (!System.IO.File.Exists(Application.persistentDataPath+"/countries.xml")) {
            byte[] xmlPointer = loadXML("db/countries");
            System.IO.File.WriteAllBytes(Application.persistentDataPath+"/countries.xml", xmlPointer);
        }

        byte[] bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath+"/countries"+index+".xml");
        return loadTeamsBytes(bytes);
    }

    // Carga la lista de equipos del arxiu XML directament
    public static Team[] loadTeamsBytes(string str)
    {
        StartEncoders();

        return loadTeamsBytes(StrToByteArray(str));
    }
    public static Team[] loadTeamsBytes(byte[] xmlPointer)
    {
        int size;
        List<Team> result = new List<Team>();
        StartEncoders();

        //INITXML
        initXML(xmlPointer, xmlPointer.Length);
        // first node always is Countries; the second ones are the teams
        size = getChildName(XMLParser.result);
        string Name = ByteArrayToStr(XMLParser.result, size);
        // fetch the first team
        size = getValue(StrToByteArray("name"), 4, XMLParser.result);
        string teamName = ByteArrayToStr(XMLParser.result, size);

        while (goToNextChild()) {
            size = getChildName(XMLParser.result);
            teamName = ByteArrayToStr(XMLParser.result, size);
            size = getValue(StrToByteArray("name"), 4, XMLParser.result);
            teamName = ByteArrayToStr(XMLParser.result, size);
        }
        // Resets the cursor before the real read.
        goToRoot(); //go to first node (countries)

        // The do-while reads at least one team, then one more for each true goToNextChild; the
        // array also replaces GlobalData.teams.
        do {

            Team newTeam = loadTeam();
            result.Add(newTeam);
        } while(goToNextChild());

        GlobalData.teams = result.ToArray();

        return GlobalData.teams;
    }

    static string getValueString(string label)
    {
        // Passing label.Length as the byte count is correct because ASCII encodes one byte per
        // character.
        int size = getValue(StrToByteArray(label), label.Length, result);
        return ByteArrayToStr(result, size);
    }

    /// <summary>
    /// An empty value gives 0, but non-numeric text makes int.Parse throw, unlike dameAttr, which
    /// returns 0.
    /// </summary>
    static int getValueInt(string label)
    {
        string cad = getValueString(label);
        if (cad == null || cad == string.Empty)
            return 0;
        return int.Parse(cad);
    }

    static Team loadTeam()
    {
        int id = getValueInt("id");
        string name = getValueString("name");
        string texture = getValueString("texture");
        int skin = getValueInt("skin");
        string flag = getValueString("flag");
        int lvl = getValueInt("level");
        string tactic = getValueString("tactic");
        int x = getValueInt("x");
        int y = getValueInt("y");
        // Only a stored 1 means true; any other value, or a missing one, gives false.
        bool open = getValueInt("open") == 1;

        Team team = new Team(id, name, texture, skin, flag, lvl, tactic, x, y, open);
        // These fields are set after construction; when the native call returns length 0 they
        // become 0 or an empty string.
        team.edited = getValueInt("edited") == 1;
        team.shirt_type = getValueInt("shirt_type");
        team.col_base = getValueString("col_base");
        team.col_overlay = getValueString("col_overlay");
        team.col_pants = getValueString("col_pants");
        team.col_dorsal = getValueString("col_dorsal");

        return team;
    }


    public static string dameNombre()
    {
        int size = getNombre(result);
        return ByteArrayToStr(result, size);
    }
    /// <summary>
    /// Any conversion failure, including an empty value, gives 0 instead of an exception.
    /// </summary>
    public static int dameAttr(string h)
    {
        int size = getValor(StrToByteArray(h), h.Length, result);
        int rslt = 0;
        try {
            rslt = System.Convert.ToInt32(ByteArrayToStr(result, size));
        }
        catch {
        }

        return rslt;
    }

    /// <summary>
    /// The default cup comes from a bundled resource, while loadSavedEurocup reads any file path;
    /// both go through the same walk.
    /// </summary>
    public static Eurocup loadDefaultEurocup()
    {
        byte[] xmlPointer = loadXML("db/eurocup");
        return loadEurocup(xmlPointer);
    }

    public static Eurocup loadSavedEurocup(string path)
    {
        byte[] xmlPointer = System.IO.File.ReadAllBytes(path);
        return loadEurocup(xmlPointer);
    }

    // cup logic
    public static Eurocup loadEurocup(byte[] xmlPointer)
    {
        // The walk relies on a fixed node order: root attributes, then a first fase with grupos,
        // each holding an equipos list and a jornadas list of partidos, then further fases holding
        // partidos directly. Every do-while reads at least one node, so each container must have a
        // child.
        Eurocup eurocup = new Eurocup();
        StartEncoders();

        //INITXML
        initXML(xmlPointer, xmlPointer.Length);

        // get all the att from the first root node
        List<Fase> fases = new List<Fase>();
        // The list is attached before it is filled, so the cup sees every fase added later.
        eurocup.fases = fases;
        desciende();
        eurocup.id = dameAttr("id");
        eurocup.equipo = dameAttr("equipo");
        eurocup.dificultad = dameAttr("dificultad");
        eurocup.fase = dameAttr("fase");
        eurocup.jornada = dameAttr("jornada");
        eurocup.tiempo_partidos = dameAttr("tiempo_partidos");
        // Moves from the root attributes to the first fase node.
        avanza();

        // get the first <fase> node att
        Fase fase = new Fase();
        fase.id = dameAttr("id");
        fases.Add(fase);


        desciende();
        List<Grupo> grupos = new List<Grupo>();
        do {
            // get the <grupo> id att
            Grupo grupo = new Grupo();
            grupo.id = dameAttr("id");
            grupos.Add(grupo);

            // Two desciende calls reach the group's first team node.
            desciende();
            desciende();
            List<Equipo> equipos = new List<Equipo>();
            do {
                Equipo equipo = new Equipo();
                equipo.goles_contra = dameAttr("goles_contra");
                equipo.goles_favor = dameAttr("goles_favor");
                equipo.id = dameAttr("id");
                equipo.partidos_empatados = dameAttr("partidos_empatados");
                equipo.partidos_ganados = dameAttr("partidos_ganados");
                equipo.partidos_jugados = dameAttr("partidos_jugados");
                equipo.partidos_perdidos = dameAttr("partidos_perdidos");
                equipo.puntos = dameAttr("puntos");
                equipo.calidad = dameAttr("calidad");

                equipos.Add(equipo);
            } while(avanza());

            // Leaves the team list, steps to the sibling list, and enters its first jornada.
            asciende();
            avanza();
            desciende();
            List<Jornada> jornadas = new List<Jornada>();
            do {
                Jornada jornada = new Jornada();
                jornada.id = dameAttr("id");
                jornadas.Add(jornada);

                desciende();
                List<Partido> partidos = new List<Partido>();
                do {
                    Partido partido = new Partido();

                    partido.equipo1 = dameAttr("equipo1");
                    partido.equipo2 = dameAttr("equipo2");
                    partido.goles1 = dameAttr("goles1");
                    partido.goles2 = dameAttr("goles2");
                    partido.id = dameAttr("id");
                    partido.jugado = dameAttr("jugado");

                    partidos.Add(partido);
                } while(avanza());

                asciende();
                jornada.partidos = partidos;

            } while(avanza());
            // Two asciende calls back out of the jornadas list and the group's contents, so avanza
            // can move to the next group.
            asciende();
            grupo.equipos = equipos;
            grupo.jornadas = jornadas;
            asciende();

        } while(avanza());

        fase.grupos = grupos;
        // After the group stage, each remaining fase lists its partidos directly and adds
        // ganador_penaltis.
        asciende();
        avanza();

        // This do-while reads at least one fase, so at least one must follow the group stage.
        do {
            fase = new Fase();
            fase.id = dameAttr("id");
            fases.Add(fase);

            desciende();

            List<Partido> partidos = new List<Partido>();

            do {
                Partido partido = new Partido();

                partido.equipo1 = dameAttr("equipo1");
                partido.equipo2 = dameAttr("equipo2");
                partido.goles1 = dameAttr("goles1");
                partido.goles2 = dameAttr("goles2");
                partido.id = dameAttr("id");
                partido.jugado = dameAttr("jugado");
                partido.ganador_penaltis = dameAttr("ganador_penaltis");
                partidos.Add(partido);
            } while(avanza());

            asciende();
            fase.partidos = partidos;
        } while(avanza());

        return eurocup;
    }
}
