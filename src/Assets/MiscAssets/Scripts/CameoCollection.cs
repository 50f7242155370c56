/*
 * Holds the table of cameo entries, built once in the constructor, and tracks which ones are
 * unlocked. Entries are kept in an ordered list, which keeps every added entry, and in a
 * dictionary keyed by sysName, both filled through add. After the entries are created,
 * StartUnlockCameos restores unlocked flags from saved progression stats and builds a pool of
 * still-locked entries that can be unlocked at random. Typed codes (unlockCameoFromCode), random
 * draws tagged "endMatch" (unlockRandomCameo) and direct calls by name all go through unlockCameo.
 * That method records the sysName in progression stats, drops it from the random pool and, unless
 * the source is "start", notifies Master.caller and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CameoCollection
{
    /// <summary>
    /// Assigned at the start of every constructor call, so it always points at the most recently
    /// constructed collection.
    /// </summary>
    public static CameoCollection inst;

    /// <summary>
    /// Lookup by sysName used by findCameo, unlockRandomCameo and StartUnlockCameos. On a duplicate
    /// sysName, add keeps the first entry here, while list still gets both.
    /// </summary>
    private Dictionary<string, CameoInfo> dict = new Dictionary<string, CameoInfo>();

    /// <summary>
    /// Every entry passed to add, in the order added, including any entry whose sysName is already
    /// in dict. Code unlocks, rebuilding the random pool and picking a random unlocked entry all
    /// scan this list.
    /// </summary>
    public List<CameoInfo> list = new List<CameoInfo>();

    /// <summary>
    /// sysNames of entries that are randomUnlockable and still locked. StartUnlockCameos fills it
    /// and unlockCameo removes from it, so a name is only drawn once.
    /// </summary>
    private List<string> randomUnlockList = new List<string>();

    /// <summary>
    /// Cache for getRandomUnlockedCameo. The empty string means nothing has been picked yet.
    /// </summary>
    private String lastRandom = "";

    public CameoCollection()
    {
        // Set before any entry is created, so anything that reaches the collection through inst
        // while the entries below are built sees this instance.
        inst = this;


        // The objects created below are not stored in a local here. list and dict only grow
        // through add, so entries reach the collection only if add is called for them.
        new CameoInfo("Random", "SameAsSysName", "", false, false, new Vector3(8.8f, -36.8f, 0), false, false);
        new CameoInfo("Goat", "SameAsSysName", "", false, true, new Vector3(15.65f, -38.15f, 0), false, false);
        new CameoInfo("SpaceGoat", "Space Goat", "", false, false, new Vector3(0.75f, -51.5f, 0), false, false);
        new CameoInfo("Oxfam Goat", "SameAsSysName", "UNWRAPPEDGOAT", false, false, new Vector3(-24.85f, -67.5f, 0), true, false);
        new CameoInfo("token", "Temple Token", "", false, false, new Vector3(1.5f, -44.5f, 0), false, false);
        new CameoInfo("The Beast", "NorlaNex", "NORLANEX", true, false, new Vector3(-0.75f, -35.75f, 0), false, false);

        new CameoInfo("A.N.N.E", "SameAsSysName", "GAMESBYMO", true, false, new Vector3(17.25f, -38.75f, 0), false, false);
        new CameoInfo("Awesomenauts", "SameAsSysName", "RONIMO", true, false, new Vector3(8.8f, -60.25f, 0), false, false);
        new CameoInfo("Bastion", "SameAsSysName", "SUPERGIANT", false, false, new Vector3(10.75f, -58, 0), false, false);
        new CameoInfo("Bean Dreams", "SameAsSysName", "KUMOBIUS", false, false, new Vector3(23f, -26.75f, 0), true, false);
        new CameoInfo("Big Action Mega Fight!", "SameAsSysName", "DOUBLESTALLION", true, false, new Vector3(-1.25f, -60.25f, 0), false, false);
        new CameoInfo("Berzerk Studio", "SameAsSysName", "LACHHH", true, false, new Vector3(10.75f, -80.75f, 0), false, false);
        new CameoInfo("Braid", "SameAsSysName", "NUMBERNONE", false, false, new Vector3(7, -71, 0), true, false);
        new CameoInfo("Bullet Age", "SameAsSysName", "HALFBOT", true, false, new Vector3(8.8f, -62.75f, 0), false, false);
        new CameoInfo("Burrito Bison", "SameAsSysName", "BISON", true, false, new Vector3(3.8f, -66.25f, 0), false, false);
        new CameoInfo("Canabalt", "SameAsSysName", "ATOMIC", true, false, new Vector3(-4.25f, -84.25f, 0), false, false);
        new CameoInfo("Castle Story", "SameAsSysName", "SAUROPOD", true, false, new Vector3(9.5f, -41.75f, 0), false, false);
        new CameoInfo("Cave Story", "SameAsSysName", "STUDIOPIXEL", false, false, new Vector3(13.25f, -54.2f, 0), true, false);
        new CameoInfo("Critter Crunch", "SameAsSysName", "CAPY", true, false, new Vector3(16.25f, -46.75f, 0), false, false);
        new CameoInfo("Crossy Road", "SameAsSysName", "HIPSTERWHALE", true, false, new Vector3(6.5f, -55.5f, 0), false, false);
        new CameoInfo("Crypt of the Necrodancer", "SameAsSysName", "BRACEYOURSELF", true, false, new Vector3(4.25f, -79.25f, 0), false, false);
        new CameoInfo("Destructoid", "Mr. Destructoid", "DESTRUCTOID", true, false, new Vector3(0.75f, -58.8f, 0), false, false);
        new CameoInfo("Dust", "Dust: An Elysian Tail", "HUMBLEDUSTHEARTS", false, false, new Vector3(7.75f, -60.75f, 0), true, false);
        new CameoInfo("Dustforce", "SameAsSysName", "HITBOXTEAM", true, false, new Vector3(-2.2f, -63.75f, 0), false, false);
        new CameoInfo("Escape Goat", "SameAsSysName", "MAGICALTIMEBEAN", true, false, new Vector3(2.25f, -29.25f, 0), false, false);
        new CameoInfo("FEZ", "SameAsSysName", "POLYTRON", true, false, new Vector3(21.2f, -37.75f, 0), false, false);
        new CameoInfo("GNOG", "SameAsSysName", "KOOP", true, false, new Vector3(10.25f, -39.75f, 0), false, false);
        new CameoInfo("Goat Simulator", "SameAsSysName", "COFFEESTAINS", true, false, new Vector3(-1, -40, 0), false, false);
        new CameoInfo("Kingdom Rush", "Grawl", "IRONHIDE", true, false, new Vector3(-1.75f, -43.25f, 0), false, false);
        new CameoInfo("Guacamelee", "Guacamelee!", "DRINKBOX", true, false, new Vector3(3.75f, -76.75f, 0), false, true);
        new CameoInfo("Hotline Miami", "SameAsSysName", "DENNATON", true, false, new Vector3(-0.25f, -74.75f, 0), false, false);
        new CameoInfo("Incredipede", "SameAsSysName", "NORTHWAY", true, false, new Vector3(2.75f, -25.25f, 0), false, false);
        new CameoInfo("Jotun", "Thora", "THUNDERLOTUS", true, false, new Vector3(4, -74.25f, 0), false, false);
        new CameoInfo("Kentucky Route Zero", "SameAsSysName", "CARDBOARDCOMPUTER", true, false, new Vector3(-1.25f, -82.75f, 0), false, false);
        new CameoInfo("Knight Squad", "SameAsSysName", "CHAINSAWESOME", true, false, new Vector3(11.75f, -66.25f, 0), false, false);
        new CameoInfo("Knightmare Tower", "SameAsSysName", "KNIGHTMARE", true, false, new Vector3(23.7f, -37.75f, 0), false, false);
        new CameoInfo("Lovers in a Dangerous Spacetime", "Lovers in a Dangerous Spacetime", "ASTEROIDBASE", true, false, new Vector3(12.25f, -60.75f, 0), false, false);
        new CameoInfo("Mega Run", "Redford from Mega Run", "GETSET", true, false, new Vector3(6, -50.25f, 0), false, false);
        new CameoInfo("Mercenary Kings", "SameAsSysName", "TRIBUTE", true, false, new Vector3(10.25f, -75.45f, 0), false, false);
        new CameoInfo("Monsters and Monocles", "Monsters & Monocles", "RETRODREAMER", true, false, new Vector3(5.25f, -55, 0), false, false);
        new CameoInfo("Minecraft", "SameAsSysName", "MOJANGCRAFT", false, false, new Vector3(15, -77.5f, 0), true, false);
        new CameoInfo("Neverending Nightmares", "SameAsSysName", "INFINITAP", true, false, new Vector3(-1.75f, -62.25f, 0), false, false);
        new CameoInfo("Nidhogg", "SameAsSysName", "MESSHOF", true, false, new Vector3(-14.25f, -74.75f, 0), false, false);
        new CameoInfo("Night in the Woods", "SameAsSysName", "INFINITENIGHTFALL", false, false, new Vector3(6.3f, -53.75f, 0), true, false);
        new CameoInfo("Nuclear Throne", "SameAsSysName", "VLAMBEER", true, false, new Vector3(6.75f, -54.75f, 0), false, false);
        new CameoInfo("Omnomnom", "Omnomnom Game", "MAYHOW", true, false, new Vector3(4.25f, -29.75f, 0), false, false);
        new CameoInfo("Octodad", "SameAsSysName", "YOUNGHORSES", true, false, new Vector3(14.25f, -55.75f, 0), false, false);
        new CameoInfo("Oquonie", "SameAsSysName", "OQUONIE", true, false, new Vector3(4, -62.25f, 0), false, false);
        new CameoInfo("Psychonauts", "SameAsSysName", "DOUBLEPSYCHOFINE", false, false, new Vector3(8.8f, -48.25f, 0), true, false);
        new CameoInfo("Relativity", "Manifold Garden", "WILLYCHYR", true, false, new Vector3(7.8f, -23.75f, 0), false, false);
        new CameoInfo("Rogue Leguacy", "Rogue Legacy Knight", "CELLARDOOR", true, false, new Vector3(2.75f, -48.75f, 0), false, false);
        new CameoInfo("Speedrunners", "SameAsSysName", "TINYBUILD", true, false, new Vector3(-21.75f, -56.25f, 0), false, false);
        new CameoInfo("Spelunky", "SameAsSysName", "DEREKSPELUNK", false, false, new Vector3(4.3f, -70.25f, 0), true, false);
        new CameoInfo("Starwhals", "SameAsSysName", "BREAKFALL", true, false, new Vector3(0.75f, -57.75f, 0), false, false);
        new CameoInfo("Super House of the Dead Ninjas", "Super House of the Dead Ninjas", "ADULTSWIMGAMES", true, false, new Vector3(3.75f, -55.25f, 0), false, false);
        new CameoInfo("Super Time Force", "SameAsSysName", "CAPY", true, false, new Vector3(14.25f, -46.75f, 0), false, false);
        new CameoInfo("The Swapper", "SameAsSysName", "FACESWAPPALM", false, false, new Vector3(8.25f, -61.75f, 0), true, false);
        new CameoInfo("Thomas", "Thomas Was Alone", "BITHELLTHOM", false, false, new Vector3(0.75f, -39.75f, 0), true, false);
        new CameoInfo("Towerfall", "SameAsSysName", "MATTMAKESGAMES", true, false, new Vector3(10, -62.75f, 0), false, false);
        new CameoInfo("Uay Chivo", "Uay Chivo", "DRINKBOX", true, false, new Vector3(-18, -39.75f, 0), false, true);
        new CameoInfo("Kingdom Rush 2", "Vez'Nan", "IRONHIDE", true, false, new Vector3(3.25f, -83, 0), false, false);
        new CameoInfo("Viridian", "VVVVVV", "CAVANAGH", true, false, new Vector3(10.75f, -56.25f, 0), false, false);
        // And now for the credits people

        new CameoInfo("Adam Kovic", "SameAsSysName", "FUNHAUS", false, false, new Vector3(3.15f, -73.6f, 0), true, false);
        new CameoInfo("Adam Saltsman", "SameAsSysName", "ATOMIC", false, false, new Vector3(5.5f, -74.25f, 0), true, false);
        new CameoInfo("Adib Alkhalidey", "SameAsSysName", "ALKHALIDEY", false, false, new Vector3(-1.2f, -120, 0), true, false);
        new CameoInfo("Alex", "SameAsSysName", "NORLANEX", false, false, new Vector3(3, -78.5f, 0), true, false);
        new CameoInfo("Alex Zombie", "SameAsSysName", "JUICYZOMBEASTS", false, false, new Vector3(-3.5f, -62, 0), true, false);
        new CameoInfo("Alex Faciane", "SameAsSysName", "THEDEX", false, false, new Vector3(2.75f, -74.25f, 0), true, false);
        new CameoInfo("Aliceffekt", "Devine Lu Linvega", "OQUONIE", false, false, new Vector3(6.45f, -80, 0), true, false);
        new CameoInfo("Andrew-David Jahchan", "SameAsSysName", "MADSOFT", false, false, new Vector3(-10.25f, -65.5f, 0), true, false);
        new CameoInfo("Arin Hanson", "Egoraptor", "EGORAPTOR", false, false, new Vector3(5.5f, -69.5f, 0), true, false);
        new CameoInfo("Barry Kramer", "SameAsSysName", "BKRAMER", false, false, new Vector3(-1.95f, -70.25f, 0), true, false);
        new CameoInfo("Becky Blow", "SameAsSysName", "VGAWESOME", false, false, new Vector3(8.8f, -82.6f, 0), true, false);
        new CameoInfo("Ben Taylor", "SameAsSysName", "VGAWESOME", false, false, new Vector3(0.75f, -80.6f, 0), true, false);
        new CameoInfo("Brandon Boyer", "SameAsSysName", "BRANDBOYER", false, false, new Vector3(0.75f, -76.5f, 0), true, false);
        new CameoInfo("Bruce Greene", "SameAsSysName", "FUNHAUS", false, false, new Vector3(-1.45f, -71.2f, 0), true, false);
        new CameoInfo("Caitlin Cooke", "Caitbit", "CAITBIT", false, false, new Vector3(1.55f, -73.6f, 0), true, false);
        new CameoInfo("Chelsea Stark", "SameAsSysName", "CHELSEABOT", false, false, new Vector3(-0.45f, -66.4f, 0), true, false);
        new CameoInfo("Chris Plante", "SameAsSysName", "THEVERGE", false, false, new Vector3(-0.05f, -67.6f, 0), true, false);
        new CameoInfo("Cinnamon ToastKen", "CinnamonToastKen", "CTKEN", false, false, new Vector3(-0.75f, -71.75f, 0), true, false);
        new CameoInfo("Cliff Bleszinski", "SameAsSysName", "CLIFFBOSS", false, false, new Vector3(1.25f, -76.25f, 0), true, false);
        new CameoInfo("Colin Moriarty", "SameAsSysName", "KINDAFUNNY", false, false, new Vector3(0.75f, -68, 0), true, false);
        new CameoInfo("Cyprien", "SameAsSysName", "CYPRIEN", false, false, new Vector3(5.25f, -61.5f, 0), true, false);
        new CameoInfo("Danny Sexbangs", "SameAsSysName", "DSEXBANG", false, false, new Vector3(5.75f, -73.75f, 0), true, false);
        new CameoInfo("Deacon Publicover", "SameAsSysName", "VGAWESOME", false, false, new Vector3(0.75f, -78.5f, 0), true, false);
        new CameoInfo("Denis Talbot", "SameAsSysName", "DENISTALBOT", false, false, new Vector3(2, -77.75f, 0), true, false);
        new CameoInfo("Dodger Press Heart to Continue", "SameAsSysName", "DODGERPRESSHEART", false, false, new Vector3(3.15f, -73.6f, 0), true, false);
        new CameoInfo("Dom", "SameAsSysName", "NORLANEX", false, false, new Vector3(-6, -86.25f, 0), true, false);
        new CameoInfo("Dom Zombie", "SameAsSysName", "JUICYZOMBEASTS", false, false, new Vector3(10.5f, -79.75f, 0), true, false);
        new CameoInfo("Dom2D", "SameAsSysName", "DOM2D", false, false, new Vector3(8.8f, -64.75f, 0), true, false);
        new CameoInfo("Doseone", "SameAsSysName", "DOSEONE", false, false, new Vector3(-0.75f, -76.5f, 0), true, false);
        new CameoInfo("Edmund McMillen", "SameAsSysName", "TEAMMEAT", false, false, new Vector3(8.8f, -74.75f, 0), true, false);
        new CameoInfo("Fraser Agar", "SameAsSysName", "VGAWESOME", false, false, new Vector3(2.55f, -81.35f, 0), true, false);
        new CameoInfo("Greg Miller", "SameAsSysName", "KINDAFUNNY", false, false, new Vector3(-1.7f, -69.75f, 0), true, false);
        new CameoInfo("Hyperduck Chris", "SameAsSysName", "HYPERDUCK", false, false, new Vector3(2.75f, -66.25f, 0), true, false);
        new CameoInfo("Hyperduck Dan", "SameAsSysName", "HYPERDUCK", false, false, new Vector3(0.75f, -67.75f, 0), true, false);
        new CameoInfo("James Willems", "SameAsSysName", "FUNHAUS", false, false, new Vector3(-2.45f, -70, 0), true, false);
        new CameoInfo("Jean-Simon Otis", "JS", "CHAINSAWESOME", false, false, new Vector3(-5.25f, -67.75f, 0), true, false);
        new CameoInfo("Jean-Thomas Jobin", "SameAsSysName", "PEREPOULE", false, false, new Vector3(-2.85f, -74, 0), true, false);
        new CameoInfo("Jesse Cox", "SameAsSysName", "JESSECOX", false, false, new Vector3(3.25f, -56.75f, 0), true, false);
        new CameoInfo("Jirard Dragonrider Khail", "SameAsSysName", "COMPLETIONIST", false, false, new Vector3(2.75f, -71.25f, 0), true, false);
        new CameoInfo("Joel Rubin", "Joel", "FUNHAUS", false, false, new Vector3(-3.25f, -72.8f, 0), true, false);
        new CameoInfo("Jonathan Blow", "SameAsSysName", "NUMBERNONEBRAIDBLOW", false, false, new Vector3(3.8f, -69.75f, 0), true, false);
        new CameoInfo("JP", "SameAsSysName", "NORLANEX", false, false, new Vector3(3.45f, -80.75f, 0), true, false);
        new CameoInfo("JP Zombie", "SameAsSysName", "JUICYZOMBEASTS", false, false, new Vector3(0.75f, -65.75f, 0), true, false);
        new CameoInfo("Justin Chan", "SameAsSysName", "JUSTINCHAN", false, false, new Vector3(-4.75f, -71.5f, 0), true, false);
        new CameoInfo("JW", "SameAsSysName", "VLAMBEER", false, false, new Vector3(8.25f, -71.75f, 0), true, false);
        new CameoInfo("Kris Piotrowski", "SameAsSysName", "CAPY", false, false, new Vector3(3.75f, -71.75f, 0), true, false);
        new CameoInfo("Kyle Huinink", "SameAsSysName", "VGAWESOME", false, false, new Vector3(2.65f, -79.5f, 0), true, false);
        new CameoInfo("Lachhh", "SameAsSysName", "LACHHH", false, false, new Vector3(4.75f, -79, 0), true, false);
        new CameoInfo("Lawrence Sonntag", "SameAsSysName", "FUNHAUS", false, false, new Vector3(2.75f, -75.2f, 0), true, false);
        new CameoInfo("Markiplier", "SameAsSysName", "MARKIPLIER", false, false, new Vector3(9.5f, -65.5f, 0), true, false);
        new CameoInfo("Mayhow", "SameAsSysName", "MAYHOW", false, false, new Vector3(8.8f, -69.5f, 0), true, false);
        new CameoInfo("MCB", "Marie-Christine Bourdua", "MCB", false, false, new Vector3(0.75f, -70.75f, 0), true, false);
        new CameoInfo("Mike Bithell", "SameAsSysName", "BITHELLTHOM", false, false, new Vector3(2.25f, -66.25f, 0), true, false);
        new CameoInfo("Nathan Vella", "SameAsSysName", "CAPY", false, false, new Vector3(0.75f, -77.75f, 0), true, false);
        new CameoInfo("Nick Scarpino", "SameAsSysName", "KINDAFUNNY", false, false, new Vector3(3.8f, -68.75f, 0), true, false);
        new CameoInfo("Noreen Rana", "SameAsSysName", "NEOMONKI", false, false, new Vector3(-3.25f, -70.75f, 0), true, false);
        new CameoInfo("PAX Mike", "Mookyfoofin", "PAXEAST2015", false, false, new Vector3(-14.45f, -73.6f, 0), true, false);
        new CameoInfo("PAX Ryan", "PAX East\nTournament Champion Ryan", "PAXEAST2015", false, false, new Vector3(-3.25f, -71.2f, 0), true, false);
        new CameoInfo("PAX Tyler", "PAX East\nTournament Champion Tyler", "PAXEAST2015", false, false, new Vector3(0.75f, -78.4f, 0), true, false);
        new CameoInfo("PewDiePie", "SameAsSysName", "PEWPEWDIEPIE", false, false, new Vector3(10.25f, -69, 0), true, false);
        new CameoInfo("Rami Ismael", "SameAsSysName", "VLAMBEER", false, false, new Vector3(2.25f, -79.25f, 0), true, false);
        new CameoInfo("Rekka", "Rekka Bellum", "OQUONIE", false, false, new Vector3(6, -69.5f, 0), true, false);
        new CameoInfo("Renaud Bedard", "SameAsSysName", "POLYTRON", false, false, new Vector3(16.25f, -77, 0), true, false);
        new CameoInfo("Ross O'Donovan", "SameAsSysName", "RODONOVAN", false, false, new Vector3(6.3f, -71, 0), true, false);
        new CameoInfo("Russ Frushtick", "SameAsSysName", "FRUSHTICK", false, false, new Vector3(-3.65f, -74.8f, 0), true, false);
        new CameoInfo("Shaun Hatton", "Megashaun", "MEGASHAUN", false, false, new Vector3(-2.5f, -65, 0), true, false);
        new CameoInfo("Squeezie", "SameAsSysName", "SQUEEZIE", false, false, new Vector3(10.75f, -62.25f, 0), true, false);
        new CameoInfo("Suzy Berhow", "SameAsSysName", "SBERHOW", false, false, new Vector3(0.75f, -68.75f, 0), true, false);
        new CameoInfo("Tim Gettys", "SameAsSysName", "KINDAFUNNY", false, false, new Vector3(3.2f, -67, 0), true, false);
        new CameoInfo("Tim Schafer", "SameAsSysName", "DOUBLEPSYCHOFINE", false, false, new Vector3(0.75f, -68, 0), true, false);
        new CameoInfo("Tom Fulp", "SameAsSysName", "NEWGROUNDS", false, false, new Vector3(23.5f, -55, 0), true, false);
        new CameoInfo("Tommy Refenes", "SameAsSysName", "TEAMMEAT", false, false, new Vector3(1.75f, -67, 0), true, false);
        new CameoInfo("TotalBiscuit", "SameAsSysName", "TOTALBISCUIT", false, false, new Vector3(6.75f, -77, 0), true, false);
        new CameoInfo("Yowan", "SameAsSysName", "NORLANEX", false, false, new Vector3(-3, -82.25f, 0), true, false);
        new CameoInfo("Yowan Zombie", "SameAsSysName", "JUICYZOMBEASTS", false, false, new Vector3(8, -67.25f, 0), true, false);

        // Must run after every entry above exists, because it looks saved keys up in dict and
        // scans list to build the random pool.
        StartUnlockCameos();

    }

    /// <summary>
    /// Uses the Dictionary indexer, so an unknown sysName throws KeyNotFoundException instead of
    /// returning null. unlockCameo(String, String) relies on this too.
    /// </summary>
    public CameoInfo findCameo(string sysName)
    {
        return dict[sysName];
    }

    /// <summary>
    /// Unlocks every still-locked entry whose key equals the typed code, since one code can match
    /// several entries. It then refreshes the cameo UI and releases controller input.
    /// </summary>
    public void unlockCameoFromCode(String key)
    {
        // Null or empty input returns before any state change, so input stays blocked and none of
        // the closing calls below run.
        if (key == String.Empty || key == null)
            return;
        // The match is case-insensitive only on the input side: the lowered code is compared
        // exactly against inf.key.
        key = key.ToLower();
        // Walks the list from the end. With matches at indices 40 and 12, index 40 is found first
        // and becomes toi, and index 12 is unlocked but not highlighted.
        int i = list.Count;
        bool needRehighlight = false;
        CameoInfo toi = null;
        while (i-- > 0)
        {
            var inf = list[i];
            // Entries that are already unlocked are skipped, so retyping a code neither re-counts
            // the mission nor re-queues the unlock display.
            if (inf.key == key && !inf.unlocked)
            {
                MissionMaster.incrementMission("unlockCameo", 1);
                unlockCameo(inf, "code");
                FPI.unlockShow.Add("cameo_" + inf.sysName);
                // Unlocking an entry with wannabeHidden set changes what the cameo list should
                // show, so the list is rebuilt once after the loop rather than once per match.
                if (inf.wannabeHidden)
                {
                    needRehighlight = true;
                }

                if (toi == null)
                    toi = inf;
            }
        }
        // The rebuild runs before the highlight so that getCameoFromInfo searches the refreshed
        // list.
        if (needRehighlight)
        {
            CameoList.inst.redoList();
        }
        if (toi != null)
        {
            CameoList.inst.highlightCameo(CameoList.inst.getCameoFromInfo(toi));
        }
        // These three calls run after any non-empty code, even one that matched nothing. Input is
        // unblocked and the unlock display and caller are notified either way.
        ControllerPage.inputBlocked = false;
        FPI.instance.showUnlocksMaybe();
        GameMaster.caller.Call("KillToiLaCodedBeast");
    }

    /// <summary>
    /// Single path that turns a locked entry into an unlocked one. It does nothing if the entry is
    /// already unlocked, so repeated calls never add a sysName to cameoUnlockKeys twice.
    /// </summary>
    public void unlockCameo(CameoInfo inf, String from)
    {
        if (!inf.unlocked)
        {
            // cameoUnlockKeys is the list StartUnlockCameos reads back on the next start to
            // restore unlocked flags.
            Master.stats.progressionStats.cameoUnlockKeys.Add(inf.sysName);
            // Removing the name keeps unlockRandomCameo from drawing an entry that is already
            // unlocked, whatever route unlocked it. Remove is a no-op if the name is absent.
            randomUnlockList.Remove(inf.sysName);
            inf.unlocked = true;
            // A source of "start" updates only the in-memory state and the key list. Any other
            // source, such as "code" or "endMatch", also notifies the caller, marks the entry as
            // new and saves.
            if (from != "start")
            {
                Master.caller.Call("unlockCameo", inf.sysName);
                Master.caller.Call("updateCameos");

                Master.stats.progressionStats.newList.Add(inf.sysName);
                // Saves immediately, then schedules StatsCentral.save2 through PuppetMaster under
                // the tag "save2" with a delay value of 30.
                StatsCentral.save();
                PuppetMaster.WaitToDo(StatsCentral.save2, 30, "save2");
            }
        }
    }

    /// <summary>
    /// Convenience overload by name. An unknown sysName throws from findCameo before unlockCameo
    /// runs.
    /// </summary>
    public void unlockCameo(String sysName, String from)
    {
        unlockCameo(findCameo(sysName), from);
    }

    /// <summary>
    /// Returns null when the pool is empty. Otherwise it unlocks and returns a uniformly chosen
    /// pool member, tagged "endMatch".
    /// </summary>
    public CameoInfo unlockRandomCameo()
    {
        if (randomUnlockList.Count == 0)
            return null;
        // The integer overload of UnityEngine.Random.Range excludes the upper bound. With 3 names
        // in the pool, i is 0, 1 or 2.
        int i = UnityEngine.Random.Range(0, randomUnlockList.Count);
        // Safe to index dict here because the pool is only filled from list entries, whose
        // sysNames add put in dict.
        CameoInfo inf = dict[randomUnlockList[i]];

        unlockCameo(inf, "endMatch");
        return inf;


    }

    /// <summary>
    /// Lets callers check for a possible random unlock before calling unlockRandomCameo, which
    /// would otherwise return null.
    /// </summary>
    public bool hasRandomCameoToUnlock()
    {
        return randomUnlockList.Count > 0;
    }

    /// <summary>
    /// Precondition: Master.stats must already be loaded. Saved keys are applied by setting
    /// unlocked directly rather than through unlockCameo, so nothing is re-added to
    /// cameoUnlockKeys, saved or announced.
    /// </summary>
    public void StartUnlockCameos()
    {
        // Walks the saved keys. With saved keys ["Goat", "Braid"], both matching entries get
        // unlocked = true, and a saved key with no entry is ignored.
        int i = Master.stats.progressionStats.cameoUnlockKeys.Count;
        while (i-- > 0)
        {
            if (dict.ContainsKey(Master.stats.progressionStats.cameoUnlockKeys[i]))
            { // There's a possible issue here where if someone unlocks a goat and then downloads a new build it could be undefined
                dict[Master.stats.progressionStats.cameoUnlockKeys[i]].unlocked = true;
            }
        }
        // Runs after the flags above are restored, so entries unlocked in earlier sessions never
        // enter the random pool.
        i = list.Count;
        while (i-- > 0)
        {
            CameoInfo inf = list[i];
            if (inf.randomUnlockable && !inf.unlocked)
            {
                randomUnlockList.Add(inf.sysName);
            }
        }


    }

    /// <summary>
    /// Appends to list unconditionally but registers a sysName in dict only the first time it is
    /// seen. findCameo therefore returns the earliest entry for a duplicated name.
    /// </summary>
    internal void add(CameoInfo cameoInfo)
    {
        list.Add(cameoInfo);
        if (!dict.ContainsKey(cameoInfo.sysName))
        {
            dict.Add(cameoInfo.sysName, cameoInfo);
        }
    }

    /// <summary>
    /// Returns the sysName of a random unlocked entry. With canRandom false it returns the previous
    /// pick instead, as long as one was already made.
    /// </summary>
    internal String getRandomUnlockedCameo(bool canRandom)
    {
        // On the first call lastRandom is empty, so a pick is made even when canRandom is false.
        if (!canRandom && lastRandom != "") return lastRandom;
        // The entry with sysName "Random" is excluded, so the result is always a concrete entry.
        // At least one other unlocked entry must exist, because with none, Range(0, 0) gives 0 and
        // indexing the empty list throws.
        var crump = list.FindAll(x => x.unlocked && x.sysName != "Random");
        // Every fresh pick overwrites the cache, so later calls with canRandom false keep
        // returning this sysName.
        lastRandom = crump[UnityEngine.Random.Range(0, crump.Count)].sysName;
        return lastRandom;
    }
}
