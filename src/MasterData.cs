/*
 * Loads the localized weapon, pet, relic and Teca tables from XML text assets into four
 * dictionaries keyed by idx, then overlays the player's saved ownership and relic levels from
 * PlayerPrefs. One MasterData component, found or created through INSTANCE, owns the dictionaries,
 * and the info classes are plain mutable records. ReadDataFile fixes the order: each table is
 * cleared and read, then its saved list is applied, and Teca ownership is derived last from the
 * Master counters and weapon 2. Purchases and upgrades update the records, charge gold and rewrite
 * the matching comma-separated save string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

/// <summary>
/// Record for one weapon row. POWER comes from the atk attribute, and HAVE defaults to false until
/// BuyWeapon sets it.
/// </summary>
public class WeaponInfo
{
    int m_nIdx;
    string m_sName;
    string m_sDescription;
    int m_nAP;
    int m_nCost;
    bool m_bHave;

    public int IDX { get { return m_nIdx; } set { m_nIdx = value; } }
    public string NAME { get { return m_sName; } set { m_sName = value; } }
    public string DESCRIPTION { get { return m_sDescription; } set { m_sDescription = value; } }
    public int POWER { get { return m_nAP; } set { m_nAP = value; } }
    public int COST { get { return m_nCost; } set { m_nCost = value; } }
    public bool HAVE { get { return m_bHave; } set { m_bHave = value; } }
}

/// <summary>
/// Record for one Teca row; HAVE becomes true through GetTeca, either from checkTeca's thresholds
/// or from a new unlock.
/// </summary>
public class TecaInfo
{
    int m_nIdx;
    string m_sName;
    string m_sHint;
    string m_sSimple;
    string m_sDescription;
    string m_sBonus;
    bool m_bHave;

    public int IDX { get { return m_nIdx; } set { m_nIdx = value; } }
    public string NAME { get { return m_sName; } set { m_sName = value; } }
    public string HINT { get { return m_sHint; } set { m_sHint = value; } }
    public string SIMPLE { get { return m_sSimple; } set { m_sSimple = value; } }
    public string DESCRIPTION { get { return m_sDescription; } set { m_sDescription = value; } }
    public string BONUS { get { return m_sBonus; } set { m_sBonus = value; } }
    public bool HAVE { get { return m_bHave; } set { m_bHave = value; } }
}

/// <summary>
/// Record for one pet row; HAVE is set by BuyPet when a pet is bought or restored from PLIST.
/// </summary>
public class PetInfo
{
    int m_nIdx;
    string m_sName;
    string m_sDescription;
    string m_sBonus;
    int m_nCost;
    bool m_bHave;

    public int IDX { get { return m_nIdx; } set { m_nIdx = value; } }
    public string NAME { get { return m_sName; } set { m_sName = value; } }
    public string DESCRIPTION { get { return m_sDescription; } set { m_sDescription = value; } }
    public string BONUS { get { return m_sBonus; } set { m_sBonus = value; } }
    public int COST { get { return m_nCost; } set { m_nCost = value; } }
    public bool HAVE { get { return m_bHave; } set { m_bHave = value; } }
}

/// <summary>
/// Record for one relic row. LEVEL starts at 0 on load, is restored from RLIST, and rises by one
/// per upgrade up to MAXLEVEL.
/// </summary>
public class RelicInfo
{
    int m_nIdx;
    string m_sName;
    string m_sEffect;
    string m_sDescription;
    int m_nValue;
    int m_nLevel;
    int m_nMaxLevel;

    public int IDX { get { return m_nIdx; } set { m_nIdx = value; } }
    public string NAME { get { return m_sName; } set { m_sName = value; } }
    public string EFFECT { get { return m_sEffect; } set { m_sEffect = value; } }
    public string DESCRIPTION { get { return m_sDescription; } set { m_sDescription = value; } }
    public int VALUE { get { return m_nValue; } set { m_nValue = value; } }
    public int LEVEL { get { return m_nLevel; } set { m_nLevel = value; } }
    public int MAXLEVEL { get { return m_nMaxLevel; } set { m_nMaxLevel = value; } }
}

public class MasterData : MonoBehaviour
{
    /// <summary>
    /// Cached instance, set on the first INSTANCE access and reused afterwards.
    /// </summary>
    private static MasterData m_pInstance = null;
    private Dictionary<int, WeaponInfo> m_dicWeapon = new Dictionary<int, WeaponInfo>();
    private Dictionary<int, TecaInfo> m_dicTeca = new Dictionary<int, TecaInfo>();
    private Dictionary<int, PetInfo> m_dicPet = new Dictionary<int, PetInfo>();
    private Dictionary<int, RelicInfo> m_dicRelic = new Dictionary<int, RelicInfo>();
    /// <summary>
    /// Resource folder prefix chosen by ReadDataFile and shared by all four readers.
    /// </summary>
    static string m_LanguageSet = null;

    private static object m_pLock = new object();

    /// <summary>
    /// The lookup runs under a lock. The first access searches the loaded scenes for a MasterData;
    /// if none exists, it creates a GameObject named after the type, adds the component and keeps
    /// it across scene loads. If more than one is found, the first result is cached and returned
    /// without creating anything.
    /// </summary>
    public static MasterData INSTANCE
    {
        get
        {
            lock (m_pLock)
            {
                if (m_pInstance == null)
                {
                    m_pInstance = (MasterData)FindObjectOfType(typeof(MasterData));

                    if (FindObjectsOfType(typeof(MasterData)).Length > 1)
                    {
                        return m_pInstance;
                    }

                    if (m_pInstance == null)
                    {
                        GameObject gm = new GameObject();
                        m_pInstance = gm.AddComponent<MasterData>();
                        gm.name = typeof(MasterData).ToString();

                        DontDestroyOnLoad(gm);
                    }
                }
            }

            return m_pInstance;
        }
    }

    /// <summary>
    /// Must run after Master.LANGUAGE and the progress counters are set. Each Set*List follows its
    /// reader because reading replaces the records with fresh ones, whose HAVE is false and LEVEL
    /// 0. checkTeca runs after ReadDataFile_Teca so the Teca entries exist, and after SetWList so
    /// weapon 2's ownership is restored. For LANGUAGE 0 the weapon path becomes
    /// Data/Kor/WeaponInfo.d; any other value keeps the previous prefix.
    /// </summary>
    public void ReadDataFile()
    {
        switch (Master.LANGUAGE)
        {
            case 0 : m_LanguageSet = "Data/Kor/";
                break;
            case 1 : m_LanguageSet = "Data/Eng/";
                break;
        }

        ReadDataFile_Weapon();
        SetWList();

        ReadDataFile_Pet();
        SetPList();

        ReadDataFile_Relic();
        SetRList();

        ReadDataFile_Teca();
        checkTeca();
    }
    /* Weapon Data */
    public void Clear_Weapon()
    {
        m_dicWeapon.Clear();
    }

    /* Teca Data */
    public void Clear_Teca()
    {
        m_dicTeca.Clear();
    }

    /* Pet Data */
    public void Clear_Pet()
    {
        m_dicPet.Clear();
    }

    /* Relic Data */
    public void Clear_Relic()
    {
        m_dicRelic.Clear();
    }

    /* Weapon Data */
    public void AddData_Weapon(int idx, WeaponInfo _wInfo)
    {
        // A repeated idx is ignored, so the first row with that idx wins; the other AddData
        // methods behave the same way.
        if (!m_dicWeapon.ContainsKey(idx))
            m_dicWeapon.Add(idx, _wInfo);
    }
    /* Teca Data */
    public void AddData_Teca(int idx, TecaInfo _tInfo)
    {
        if (!m_dicTeca.ContainsKey(idx))
            m_dicTeca.Add(idx, _tInfo);
    }
    /* Pet Data */
    public void AddData_Pet(int idx, PetInfo _pInfo)
    {
        if (!m_dicPet.ContainsKey(idx))
            m_dicPet.Add(idx, _pInfo);
    }
    /* Relic Data */
    public void AddData_Relic(int idx, RelicInfo _rInfo)
    {
        if (!m_dicRelic.ContainsKey(idx))
            m_dicRelic.Add(idx, _rInfo);
    }

    /* Weapon Data */
    public void BuyWeapon(int idx, bool bNew)
    {
        // With bNew false, as in SetWList, only HAVE is set: no gold is spent and nothing is
        // saved, so a restore can run before the Teca table exists. An idx missing from the table
        // throws KeyNotFoundException.
        m_dicWeapon[idx].HAVE = true;

        if (bNew)
        {
            Master.LASTWEAPON = idx;
            PlayerPrefs.SetInt("LASTWEAPON", Master.LASTWEAPON);

            // Weapons 16 and 17 cost nothing. Otherwise, owning Teca 4 takes 10% off, truncated
            // toward zero: a cost of 1255 becomes (int)1129.5 = 1129.
            if (idx.Equals(16) || idx.Equals(17)) { }
            else if (INSTANCE.getData_Teca(4).HAVE) UseGold((int)(m_dicWeapon[idx].COST * 0.9f));
            else UseGold(m_dicWeapon[idx].COST);

            // WLIST is rebuilt from the whole table, not only from this weapon.
            PlayerPrefs.SetString("WLIST", GetWList());
        }
    }

    public void GetTeca(int idx, bool bNew)
    {
        // A new unlock notifies the object tagged GameManager via SendMessage, which does not
        // require a receiver, and then unlocks the achievement for idx 1 to 5. Restores from
        // checkTeca pass false and do neither.
        m_dicTeca[idx].HAVE = true;

        if (bNew)
        {
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("GetTecaInfomation", idx, SendMessageOptions.DontRequireReceiver);

            switch (idx)
            {
                case 1:
                    SocialManager.UnlockAchievement(Master.AC_POWERTECA);
                    break;
                case 2:
                    SocialManager.UnlockAchievement(Master.AC_PROTECTTECA);
                    break;
                case 3:
                    SocialManager.UnlockAchievement(Master.AC_WINGTECA);
                    break;
                case 4:
                    SocialManager.UnlockAchievement(Master.AC_GOLDENTECA);
                    break;
                case 5:
                    SocialManager.UnlockAchievement(Master.AC_RESURRECTIONTECA);
                    break;
            }
        }
    }

    public void BuyPet(int idx, bool bNew)
    {
        // Pets 9, 10 and 11 are free, and the others charge their COST. As with weapons, bNew
        // false only marks ownership.
        m_dicPet[idx].HAVE = true;

        if (bNew)
        {
            Master.LASTPET = idx;
            PlayerPrefs.SetInt("LASTPET", Master.LASTPET);

            if (!(idx.Equals(9) || idx.Equals(10) || idx.Equals(11)))
                UseGold(m_dicPet[idx].COST);

            PlayerPrefs.SetString("PLIST", GetPList());
        }
    }

    public void SetRelic(int idx, bool bInit, int level = 0)
    {
        // bInit sets the level directly from a saved value, with no cap and without saving.
        // Otherwise the level rises by one only while below MAXLEVEL: 2 of 3 becomes 3, while 3 of
        // 3 stays 3. RLIST is saved in both of these cases.
        if (bInit)
        {
            m_dicRelic[idx].LEVEL = level;
        }
        else
        {
            if (m_dicRelic[idx].LEVEL < m_dicRelic[idx].MAXLEVEL)
                m_dicRelic[idx].LEVEL += 1;

            PlayerPrefs.SetString("RLIST", GetRList());
        }
    }

    /// <summary>
    /// The spend total counts toward Teca 4 (10000 gold in checkTeca); it is summed in
    /// Master.USE_GOLD and saved.
    /// </summary>
    void UseGold(int nCost)
    {
        Master.GOLD -= nCost;
        PlayerPrefs.SetInt("GOLD", Master.GOLD);
        // The compound assignment updates Master.USE_GOLD first, and the new total is what gets
        // saved: 9500 plus a cost of 900 stores 10400, which meets checkTeca's 10000 threshold the
        // next time it runs.
        PlayerPrefs.SetInt("USEGOLD", Master.USE_GOLD += nCost);
    }

    /// <summary>
    /// Returns null for an unknown idx instead of throwing, unlike the Buy methods, which index the
    /// dictionary directly.
    /// </summary>
    public WeaponInfo getData_Weapon(int idx)
    {
        if (m_dicWeapon.ContainsKey(idx))
            return m_dicWeapon[idx];

        return null;
    }

    public TecaInfo getData_Teca(int idx)
    {
        if (m_dicTeca.ContainsKey(idx))
            return m_dicTeca[idx];

        return null;
    }

    public PetInfo getData_Pet(int idx)
    {
        if (m_dicPet.ContainsKey(idx))
            return m_dicPet[idx];

        return null;
    }

    public RelicInfo getData_Relic(int idx)
    {
        if (m_dicRelic.ContainsKey(idx))
            return m_dicRelic[idx];

        return null;
    }

    public int GetSize_Weapon()
    {
        // Counts only the rows actually loaded, which can be fewer than MAXWEAPON when the XML has
        // fewer rows or reading stops early.
        return m_dicWeapon.Count;
    }

    public int GetSize_Teca()
    {
        return m_dicTeca.Count;
    }

    public int GetSize_Pet()
    {
        return m_dicPet.Count;
    }

    public int GetSize_Relic()
    {
        return m_dicRelic.Count;
    }

    /// <summary>
    /// Reads WLIST as one flag per weapon, with position i standing for idx i+1: "1,0,1" marks
    /// weapons 1 and 3 as owned. An empty or missing string grants weapon 1 only. Restores pass
    /// bNew false, so no gold moves and nothing is saved. Any exception ends the restore silently
    /// and keeps the entries already applied.
    /// </summary>
    public void SetWList()
    {
        try
        {
            string data = PlayerPrefs.GetString("WLIST");

            if (data.Length < 1)
            {
                BuyWeapon(1, false);
                return;
            }

            string[] splitdata = data.Split(new char[] { ',' });

            for (int i = 0; i < Master.MAXWEAPON; i++)
            {
                if (i > splitdata.Length)
                    continue;

                if (splitdata[i].Equals("1"))
                    BuyWeapon(i + 1, false);
            }
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// Uses the same layout as WLIST, but an empty PLIST leaves every pet unowned.
    /// </summary>
    public void SetPList()
    {
        try
        {
            string data = PlayerPrefs.GetString("PLIST");

            if (data.Length < 1)
                return;

            string[] splitdata = data.Split(new char[] { ',' });

            for (int i = 0; i < Master.MAXPET; i++)
            {
                if (i > splitdata.Length)
                    continue;

                if (splitdata[i].Equals("1"))
                    BuyPet(i + 1, false);
            }
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// RLIST holds levels rather than flags: "2,0,1" gives relic 1 level 2 and relic 3 level 1. A
    /// value that does not parse throws and ends the loop, keeping the levels set before it.
    /// </summary>
    public void SetRList()
    {
        try
        {
            string data = PlayerPrefs.GetString("RLIST");

            if (data.Length < 1)
                return;

            string[] splitdata = data.Split(new char[] { ',' });

            for (int i = 0; i < Master.MAXRELIC; i++)
            {
                if (i > splitdata.Length)
                    continue;

                SetRelic(i + 1, true, System.Convert.ToInt32(splitdata[i]));
            }
        }
        catch (System.Exception)
        {

        }
    }

    /// <summary>
    /// Writes one 0 or 1 flag per entry in the dictionary's enumeration order, omitting the comma
    /// only after the entry whose IDX equals MAXWEAPON. SetWList reads the flags back by position,
    /// so the string lines up only when entries enumerate in idx order starting at 1.
    /// </summary>
    public string GetWList()
    {
        StringBuilder data = new StringBuilder(string.Empty);

        foreach (KeyValuePair<int, WeaponInfo> pair in m_dicWeapon)
        {
            if (pair.Value.HAVE)
                data.Append("1");
            else
                data.Append("0");

            if (pair.Value.IDX != Master.MAXWEAPON)
                data.Append(",");
        }
        return data.ToString();
    }

    /// <summary>
    /// Same format as GetWList, with MAXPET marking the entry that gets no comma.
    /// </summary>
    public string GetPList()
    {
        StringBuilder data = new StringBuilder(string.Empty);

        foreach (KeyValuePair<int, PetInfo> pair in m_dicPet)
        {
            if (pair.Value.HAVE)
                data.Append("1");
            else
                data.Append("0");

            if (pair.Value.IDX != Master.MAXPET)
                data.Append(",");
        }
        return data.ToString();
    }

    /// <summary>
    /// Writes each relic's LEVEL as a decimal number in the same comma layout, which is what
    /// SetRList parses.
    /// </summary>
    public string GetRList()
    {
        StringBuilder data = new StringBuilder(string.Empty);

        foreach (KeyValuePair<int, RelicInfo> pair in m_dicRelic)
        {
            data.Append(pair.Value.LEVEL);

            if (pair.Value.IDX != Master.MAXRELIC)
                data.Append(",");
        }
        return data.ToString();
    }

    public void checkTeca()
    {
        // Grants Teca 1 to 5 from progress: owning weapon 2, DEATH_MONSTER at least 100,
        // DEATH_WORM at least 50, USE_GOLD at least 10000 and REVIVE_VIDEO at least 100. Every
        // call passes bNew false, so restored Tecas send no message and unlock no achievement.
        if (INSTANCE.getData_Weapon(2).HAVE) GetTeca(1, false);
        if (Master.DEATH_MONSTER >= 100) GetTeca(2, false);
        if (Master.DEATH_WORM >= 50) GetTeca(3, false);
        if (Master.USE_GOLD >= 10000) GetTeca(4, false);
        if (Master.REVIVE_VIDEO >= 100) GetTeca(5, false);
    }

    /// <summary>
    /// Expects a root element named object whose children carry idx, name, text, atk and cost
    /// attributes. The table is cleared before filling. Reading stops at the first child whose idx
    /// exceeds MAXWEAPON, so later rows are skipped even if their idx is in range. A missing
    /// attribute or a non-numeric value throws out of ReadDataFile.
    /// </summary>
    void ReadDataFile_Weapon()
    {
        TextAsset txtstr = (TextAsset)Resources.Load(m_LanguageSet + "WeaponInfo.d");
        XmlNodeList list = null;
        XmlDocument doc = new XmlDocument();

        doc.LoadXml(txtstr.text);

        list = doc.SelectNodes("object");
        foreach (XmlNode node in list)
        {
            if (node.Name.Equals("object") && node.HasChildNodes)
            {
                Clear_Weapon();

                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    WeaponInfo winfo = new WeaponInfo();

                    winfo.IDX = Convert.ToInt32(childNodes.Attributes.GetNamedItem("idx").Value);

                    if (winfo.IDX > Master.MAXWEAPON)
                        break;

                    winfo.NAME = childNodes.Attributes.GetNamedItem("name").Value;
                    winfo.DESCRIPTION = childNodes.Attributes.GetNamedItem("text").Value;
                    winfo.POWER = Convert.ToInt32(childNodes.Attributes.GetNamedItem("atk").Value);
                    winfo.COST = Convert.ToInt32(childNodes.Attributes.GetNamedItem("cost").Value);

                    AddData_Weapon(winfo.IDX, winfo);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as the weapon reader, with hint, simple and bonus attributes and MAXTECA as the
    /// cutoff; HAVE starts false until checkTeca runs.
    /// </summary>
    void ReadDataFile_Teca()
    {
        TextAsset txtstr = (TextAsset)Resources.Load(m_LanguageSet + "TecaInfo.d");
        XmlNodeList list = null;
        XmlDocument doc = new XmlDocument();

        doc.LoadXml(txtstr.text);

        list = doc.SelectNodes("object");
        foreach (XmlNode node in list)
        {
            if (node.Name.Equals("object") && node.HasChildNodes)
            {
                Clear_Teca();

                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    TecaInfo tinfo = new TecaInfo();

                    tinfo.IDX = Convert.ToInt32(childNodes.Attributes.GetNamedItem("idx").Value);

                    if (tinfo.IDX > Master.MAXTECA)
                        break;

                    tinfo.NAME = childNodes.Attributes.GetNamedItem("name").Value;
                    tinfo.HINT = childNodes.Attributes.GetNamedItem("hint").Value;
                    tinfo.SIMPLE = childNodes.Attributes.GetNamedItem("simple").Value;
                    tinfo.DESCRIPTION = childNodes.Attributes.GetNamedItem("text").Value;
                    tinfo.BONUS = childNodes.Attributes.GetNamedItem("bonus").Value;
                    tinfo.HAVE = false;

                    AddData_Teca(tinfo.IDX, tinfo);
                }
            }
        }
    }

    /// <summary>
    /// Same layout, reading the text, bonus and cost attributes, with MAXPET as the cutoff.
    /// </summary>
    void ReadDataFile_Pet()
    {
        TextAsset txtstr = (TextAsset)Resources.Load(m_LanguageSet + "PetInfo.d");
        XmlNodeList list = null;
        XmlDocument doc = new XmlDocument();

        doc.LoadXml(txtstr.text);

        list = doc.SelectNodes("object");
        foreach (XmlNode node in list)
        {
            if (node.Name.Equals("object") && node.HasChildNodes)
            {
                Clear_Pet();

                foreach (XmlNode childNodes in node.ChildNodes)
                {
                    PetInfo pinfo = new PetInfo();

                    pinfo.IDX = Convert.ToInt32(childNodes.Attributes.GetNamedItem("idx").Value);

                    if (pinfo.IDX > Master.MAXPET)
                        break;

                    pinfo.NAME = childNodes.Attributes.GetNamedItem("name").Value;
                    pinfo.DESCRIPTION = childNodes.Attributes.GetNamedItem("text").Value;
                    pinfo.BONUS = childNodes.Attributes.GetNamedItem("bonus").Value;
                    pinfo.COST = Convert.ToInt32(childNodes.Attributes.GetNamedItem("cost").Value);

                    AddData_Pet(pinfo.IDX, pinfo);
                }
            }
        }
    }

    /// <summary>
    /// Same layout, reading the eff, des, val and max attributes. LEVEL starts at 0, so SetRList
    /// must follow to restore the saved levels.
    /// </summary>
    void ReadDataFile_Relic()
    {
        TextAsset txtstr = (TextAsset)Resources.Load(m_LanguageSet + "RelicInfo.d");
        XmlNodeList list = null;
        XmlDocument doc = new XmlDocument();

        doc.LoadXml(txtstr.text);

        list = doc.SelectNodes("object");
        foreach (XmlNode node in list)
        {
            if (node.Name.Equals("object") && node.HasChildNodes)
            {
                Clear_Relic();

                foreach (XmlNode childNodes in node.ChildNodes)
                {

                    RelicInfo rinfo = new RelicInfo();

                    rinfo.IDX = Convert.ToInt32(childNodes.Attributes.GetNamedItem("idx").Value);

                    if (rinfo.IDX > Master.MAXRELIC)
                        break;

                    rinfo.NAME = childNodes.Attributes.GetNamedItem("name").Value;
                    rinfo.EFFECT = childNodes.Attributes.GetNamedItem("eff").Value;
                    rinfo.DESCRIPTION = childNodes.Attributes.GetNamedItem("des").Value;
                    rinfo.VALUE = Convert.ToInt32(childNodes.Attributes.GetNamedItem("val").Value);
                    rinfo.LEVEL = 0;
                    rinfo.MAXLEVEL = Convert.ToInt32(childNodes.Attributes.GetNamedItem("max").Value);

                    AddData_Relic(rinfo.IDX, rinfo);
                }
            }
        }
    }
}
