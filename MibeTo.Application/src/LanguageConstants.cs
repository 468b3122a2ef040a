/*
 * Holds one sealed class whose members are all public string constants, so callers can name a
 * value such as `LanguageConstants.BTN_SAVE` instead of retyping the string; a misspelt identifier
 * then fails to compile instead of yielding a string that equals none of these. No method,
 * property or field runs any logic: each member is a `const`, so the C# compiler copies its value
 * into every assembly that uses it. Apart from APP_TITLE and NO_DETECTED_ADDIN_NAME, each value
 * spells its own identifier exactly, and since identifiers in one class must differ, all values
 * differ too. Related names share a prefix but are often not adjacent, so search by prefix before
 * adding a name.
 */
namespace MibeTo.Application
{
    /// <summary>
    /// Sealing blocks derivation, and since C# lets a const be read only through the type name, an
    /// instance made through the implicit public constructor carries nothing usable. Because each
    /// value is inlined into callers at compile time, editing a value here only reaches assemblies
    /// rebuilt against this class; one built earlier keeps using the old string. Adding a name is
    /// harmless to existing callers.
    /// </summary>
    public sealed class LanguageConstants
    {
        /// <summary>
        /// Unlike the identifier-shaped values below, this value contains spaces and is readable
        /// text, so it cannot be rebuilt from the name. Because it also carries the edition
        /// wording, changing that wording means editing this literal and rebuilding every assembly
        /// that inlined it.
        /// </summary>
        public const string APP_TITLE = "MibeTo Home Edition 1.1";
        /// <summary>
        /// The value drops the _NAME ending of the identifier: the name is NO_DETECTED_ADDIN_NAME
        /// but the string is "NO_DETECTED_ADDIN". Any literal compared against it must use the
        /// shorter text, and renaming the constant leaves the value unchanged.
        /// </summary>
        public const string NO_DETECTED_ADDIN_NAME = "NO_DETECTED_ADDIN";
        public const string MNU_NO_RECENTS_FILE = "MNU_NO_RECENTS_FILE";
        /// <summary>
        /// Fourteen MNU_FILE_ names run from MNU_FILE to MNU_FILE_EXIT. The NEW names nest by
        /// suffix, MNU_FILE_NEW then _CELLAR, _WINE and _WINE_FROM_TEMPLATE, so each longer name
        /// starts with a shorter one: a prefix match on MNU_FILE_NEW_WINE returns two names.
        /// MNU_NO_RECENTS_FILE, just above, does not start with MNU_FILE_ even though
        /// MNU_FILE_RECENTS_FILE does.
        /// </summary>
        public const string MNU_FILE = "MNU_FILE";
        public const string MNU_FILE_NEW = "MNU_FILE_NEW";
        public const string MNU_FILE_NEW_CELLAR = "MNU_FILE_NEW_CELLAR";
        public const string MNU_FILE_NEW_WINE = "MNU_FILE_NEW_WINE";
        public const string MNU_FILE_NEW_WINE_FROM_TEMPLATE = "MNU_FILE_NEW_WINE_FROM_TEMPLATE";
        public const string MNU_FILE_IMPORT = "MNU_FILE_IMPORT";
        public const string MNU_FILE_OPEN = "MNU_FILE_OPEN";
        public const string MNU_FILE_CLOSE = "MNU_FILE_CLOSE";
        public const string MNU_FILE_SEARCH = "MNU_FILE_SEARCH";
        public const string MNU_FILE_PROPERTY = "MNU_FILE_PROPERTY";
        public const string MNU_FILE_BACKUP = "MNU_FILE_BACKUP";
        public const string MNU_FILE_SHORTCUT = "MNU_FILE_SHORTCUT";
        public const string MNU_FILE_RECENTS_FILE = "MNU_FILE_RECENTS_FILE";
        public const string MNU_FILE_EXIT = "MNU_FILE_EXIT";
        /// <summary>
        /// Twelve BAR_ names run to BAR_SHOW_EXPLORER; a thirteenth, BAR_MY_TEXT_CELLAR, is
        /// declared much further down beside CBAR_PERSO. The twelve CBAR_ names also contain "BAR_"
        /// as a substring, so a search for it that is not anchored to the start of the identifier
        /// returns 25 names, not 13.
        /// </summary>
        public const string BAR_NEW_CELLAR = "BAR_NEW_CELLAR";
        public const string BAR_MIBETO = "BAR_MIBETO";
        public const string BAR_PROPERTY = "BAR_PROPERTY";
        public const string BAR_SHORTCUT = "BAR_SHORTCUT";
        public const string BAR_MY_CELLAR = "BAR_MY_CELLAR";
        public const string BAR_MY_TEMPLATES = "BAR_MY_TEMPLATES";
        public const string BAR_VIEWER = "BAR_VIEWER";
        public const string BAR_ZERO_WINE = "BAR_ZERO_WINE";
        public const string BAR_ADMIN_PAGE = "BAR_ADMIN_PAGE";
        public const string BAR_FOOD = "BAR_FOOD";
        public const string BAR_HELP = "BAR_HELP";
        public const string BAR_SHOW_EXPLORER = "BAR_SHOW_EXPLORER";
        /// <summary>
        /// DEFAULT_MSG_CAPTION does not begin with MSG_, so a prefix search for MSG_ skips it
        /// although it opens this run. MSG_ names recur throughout the class, for example
        /// MSG_RESTART between MNU_TOOLS_LNG_ names and the MSG_LIVE_ family further down.
        /// </summary>
        public const string DEFAULT_MSG_CAPTION = "DEFAULT_MSG_CAPTION";
        public const string MSG_CLOSE_ALL_WINDOW = "MSG_CLOSE_ALL_WINDOW";

        public const string MSG_INVALID_FILE_FORMAT = "MSG_INVALID_FILE_FORMAT";

        public const string MSG_ERROR = "MSG_ERROR";
        public const string MSG_BACKUP_OK = "MSG_BACKUP_OK";
        public const string MSG_NULL_CELLAR = "MSG_NULL_CELLAR";
        public const string MSG_CLOSE_CELLAR = "MSG_CLOSE_CELLAR";
        public const string MSG_CREATE_ITEM = "MSG_CREATE_ITEM";
        /// <summary>
        /// MNU_WIN_CASCAD, MNU_WIN_HOR and MNU_WIN_VER keep their shortened spelling in the value
        /// as well, so a literal compared with them must match that spelling character for
        /// character. MNU_WIN is a prefix of all three.
        /// </summary>
        public const string MNU_VIEW = "MNU_VIEW";
        public const string MNU_VIEW_EXPLORER = "MNU_VIEW_EXPLORER";
        public const string MNU_EXPLORERS = "MNU_EXPLORERS";
        public const string MNU_ADDIN = "MNU_ADDIN";
        public const string MNU_REPORTS_CENTER = "MNU_REPORTS_CENTER";
        /// <summary>
        /// MNU_TOOLS_ names are spread out: CONFIG and ABOUT here, PREVIEW after EXC_TITLE, ADMIN
        /// through MSG_TITLE after the MY_CELLAR_ names, the LNG_ group, and RENDERER near
        /// MSG_CLOSE_MIBETO. A full list needs a search rather than reading one block.
        /// </summary>
        public const string MNU_TOOLS = "MNU_TOOLS";
        public const string MNU_TOOLS_CONFIG = "MNU_TOOLS_CONFIG";
        public const string MNU_TOOLS_ABOUT = "MNU_TOOLS_ABOUT";
        public const string MNU_WIN = "MNU_WIN";
        public const string MNU_WIN_CASCAD = "MNU_WIN_CASCAD";
        public const string MNU_WIN_HOR = "MNU_WIN_HOR";
        public const string MNU_WIN_VER = "MNU_WIN_VER";
        public const string MNU_HELP = "MNU_HELP";
        public const string MNU_HELP_CENTER = "MNU_HELP_CENTER";
        public const string MNU_START_PAGE = "MNU_START_PAGE";
        public const string MNU_START_UP = "MNU_START_UP";
        public const string MNU_OC_ONLINE = "MNU_OC_ONLINE";
        public const string MNU_CONTACT_US = "MNU_CONTACT_US";
        public const string MNU_ABOUT = "MNU_ABOUT";
        /// <summary>
        /// Nine ADM_PGE_ names. _LIST, _RACK and _LEGEND are each followed by a _SUB partner, and
        /// each partner has the base name as its prefix; _TITLE, _TOP_BAR and _ADVANCED have no
        /// such partner.
        /// </summary>
        public const string ADM_PGE_TITLE = "ADM_PGE_TITLE";
        public const string ADM_PGE_TOP_BAR = "ADM_PGE_TOP_BAR";
        public const string ADM_PGE_LIST = "ADM_PGE_LIST";
        public const string ADM_PGE_LIST_SUB = "ADM_PGE_LIST_SUB";
        public const string ADM_PGE_RACK = "ADM_PGE_RACK";
        public const string ADM_PGE_RACK_SUB = "ADM_PGE_RACK_SUB";
        public const string ADM_PGE_LEGEND = "ADM_PGE_LEGEND";
        public const string ADM_PGE_LEGEND_SUB = "ADM_PGE_LEGEND_SUB";
        public const string ADM_PGE_ADVANCED = "ADM_PGE_ADVANCED";
        /// <summary>
        /// WEL_PGE is both a name and the prefix of five more. TITLE1 and TITLE2 are not adjacent:
        /// WEL_PGE_NEW_CELLAR sits between them, so the numbered names are not a contiguous run.
        /// </summary>
        public const string WEL_PGE = "WEL_PGE";
        public const string WEL_PGE_TITLE1 = "WEL_PGE_TITLE1";
        public const string WEL_PGE_NEW_CELLAR = "WEL_PGE_NEW_CELLAR";
        public const string WEL_PGE_TITLE2 = "WEL_PGE_TITLE2";
        public const string WEL_PGE_FOOD = "WEL_PGE_FOOD";
        public const string WEL_PGE_SHOW = "WEL_PGE_SHOW";
        /// <summary>
        /// Fifteen LGD_ names, with LGD_MSG1 to LGD_MSG4 as the numbered subset; the seventeen
        /// LGD_TYP names sit further down, so a prefix match on LGD_ returns 32 names in two
        /// places.
        /// </summary>
        public const string LGD_PGE = "LGD_PGE";
        public const string LGD_SELECT = "LGD_SELECT";
        public const string LGD_GROUP_BOX = "LGD_GROUP_BOX";
        public const string LGD_NAME = "LGD_NAME";
        public const string LGD_CLASSIFICATION = "LGD_CLASSIFICATION";
        public const string LGD_IF = "LGD_IF";
        public const string LGD_EQUAL = "LGD_EQUAL";
        public const string LGD_ELSE = "LGD_ELSE";
        public const string LGD_UPDATE = "LGD_UPDATE";
        public const string LGD_THEN = "LGD_THEN";
        public const string LGD_DELETE_BOX = "LGD_DELETE_BOX";
        public const string LGD_MSG1 = "LGD_MSG1";
        public const string LGD_MSG2 = "LGD_MSG2";
        public const string LGD_MSG3 = "LGD_MSG3";
        public const string LGD_MSG4 = "LGD_MSG4";
        /// <summary>
        /// Seven BTN_ names here; BTN_SEARCH is declared far below beside WIN_LIST, making eight in
        /// all.
        /// </summary>
        public const string BTN_CLOSE = "BTN_CLOSE";
        public const string BTN_SAVE = "BTN_SAVE";
        public const string BTN_DELETE = "BTN_DELETE";
        public const string BTN_CANCEL = "BTN_CANCEL";
        public const string BTN_APPLY = "BTN_APPLY";
        public const string BTN_CREATE = "BTN_CREATE";
        public const string BTN_UPDATE = "BTN_UPDATE";
        public const string ABOUT_BOX = "ABOUT_BOX";
        /// <summary>
        /// EXP_HOME heads eleven names with a different prefix, EXH_. The EXP_ heads and their
        /// EXH_, EXS_, EXV_ and EXF_ names share only the letters EX, so a search on EXP_ finds the
        /// heads but none of the names that follow them.
        /// </summary>
        public const string EXP_HOME = "EXP_HOME";
        public const string EXH_TITLE = "EXH_TITLE";
        public const string EXH_OPEN = "EXH_OPEN";
        public const string EXH_SEE_ALSO = "EXH_SEE_ALSO";
        public const string EXH_ONLINE = "EXH_ONLINE";
        public const string EXH_CONNECTING = "EXH_CONNECTING";
        public const string EXH_ERROR = "EXH_ERROR";
        public const string EXH_ADMIN = "EXH_ADMIN";
        public const string EXH_NEW_WINE = "EXH_NEW_WINE";
        public const string EXH_NONE = "EXH_NONE";
        public const string EXH_FILE_DIALOG = "EXH_FILE_DIALOG";
        public const string EXH_WIZARD = "EXH_WIZARD";
        /// <summary>
        /// EXP_SEARCH is followed by six EXS_ names. EXS_RESULT and EXS_RESULT1 are different
        /// strings because the digit is part of the value, and the first is a prefix of the second.
        /// </summary>
        public const string EXP_SEARCH = "EXP_SEARCH";
        public const string EXS_SEARCHING = "EXS_SEARCHING";
        public const string EXS_RESULT = "EXS_RESULT";
        public const string EXS_RESULT1 = "EXS_RESULT1";
        public const string EXS_TITLE = "EXS_TITLE";
        public const string EXS_TIP = "EXS_TIP";
        public const string EXS_HELP = "EXS_HELP";
        /// <summary>
        /// EXP_VIEWER is followed by two EXV_ names; EXP_HELP, EXP_FOOD and EXP_LIVE come before
        /// four EXF_ names. EXP_LIVESTATS and EXP_LIVESTATS_DESC are declared far below.
        /// </summary>
        public const string EXP_VIEWER = "EXP_VIEWER";
        public const string EXV_OPEN = "EXV_OPEN";
        public const string EXV_REFRESH = "EXV_REFRESH";
        public const string EXP_HELP = "EXP_HELP";
        public const string EXP_FOOD = "EXP_FOOD";
        public const string EXP_LIVE = "EXP_LIVE";
        public const string EXF_TITLE = "EXF_TITLE";
        public const string EXF_HELP_SEARCH = "EXF_HELP_SEARCH";
        public const string EXF_OPEN_PAGE = "EXF_OPEN_PAGE";
        public const string EXF_ITEMS_FOUNDS = "EXF_ITEMS_FOUNDS";
        public const string EXP_PARTNERS = "EXP_PARTNERS";
        public const string EXP_TITLE = "EXP_TITLE";
        /// <summary>
        /// EXC_TITLE shares only the letters EX with the EXP_ family, and MNU_TOOLS_PREVIEW after
        /// it belongs to the scattered MNU_TOOLS_ names.
        /// </summary>
        public const string EXC_TITLE = "EXC_TITLE";
        public const string MNU_TOOLS_PREVIEW = "MNU_TOOLS_PREVIEW";
        /// <summary>
        /// Fourteen RACK_ names. RACK_MENU_OPT1 to OPT3 continue with RACK_MENU_OPT4 after the
        /// SNIF_ block; RACK_MENU_OPEN is itself a name and the prefix of OPEN1 to OPEN5.
        /// RACK_MENU_PRINT, RACK_MENU_EXPORT, RACK_NEW_WINE_NAME and RACK_CREATE_REPORT are
        /// declared elsewhere.
        /// </summary>
        public const string RACK_TITLE = "RACK_TITLE";
        public const string RACK_LEGENDS = "RACK_LEGENDS";
        public const string RACK_MENU_OPEN = "RACK_MENU_OPEN";
        public const string RACK_MENU_OPTIONS = "RACK_MENU_OPTIONS";
        public const string RACK_MENU_DRINK = "RACK_MENU_DRINK";
        public const string RACK_MENU_OPT1 = "RACK_MENU_OPT1";
        public const string RACK_MENU_OPT2 = "RACK_MENU_OPT2";
        public const string RACK_MENU_OPT3 = "RACK_MENU_OPT3";
        public const string RACK_MENU_OPEN1 = "RACK_MENU_OPEN1";
        public const string RACK_MENU_OPEN2 = "RACK_MENU_OPEN2";
        public const string RACK_MENU_OPEN3 = "RACK_MENU_OPEN3";
        public const string RACK_MENU_OPEN4 = "RACK_MENU_OPEN4";
        public const string RACK_MENU_OPEN5 = "RACK_MENU_OPEN5";
        public const string RACK_MENU_PREVIEW = "RACK_MENU_PREVIEW";

        /// <summary>
        /// SHORTCUT_OK and SHORTCUT_ERROR form an _OK/_ERROR pair; MNU_FILE_SHORTCUT and
        /// BAR_SHORTCUT hold the same word under other prefixes and are separate values.
        /// </summary>
        public const string SHORTCUT_OK = "SHORTCUT_OK";
        public const string SHORTCUT_ERROR = "SHORTCUT_ERROR";
        /// <summary>
        /// 25 WZD_ names in three tiers: six with no second prefix (CANCEL through TITLE), then
        /// eight WZD_CFG_ and eleven WZD_NEW_. Both sub-families share one shape, _TITLE, _STEP,
        /// _STEP1, _STEP3 and several _STEP2_ names with a further suffix, so neither has a plain
        /// _STEP2.
        /// </summary>
        public const string WZD_CANCEL = "WZD_CANCEL";
        public const string WZD_PREV = "WZD_PREV";
        public const string WZD_NEXT = "WZD_NEXT";
        public const string WZD_FINISH = "WZD_FINISH";
        public const string WZD_CONFIRM = "WZD_CONFIRM";
        public const string WZD_TITLE = "WZD_TITLE";
        /// <summary>
        /// WZD_CFG_STEP is a prefix of every WZD_CFG_STEP name after it, so matching on it returns
        /// seven names. Its _STEP2_ names take four suffixes: GROUP, PROXY, NAVIGATOR, REMOTE.
        /// </summary>
        public const string WZD_CFG_TITLE = "WZD_CFG_TITLE";
        public const string WZD_CFG_STEP = "WZD_CFG_STEP";
        public const string WZD_CFG_STEP1 = "WZD_CFG_STEP1";
        public const string WZD_CFG_STEP3 = "WZD_CFG_STEP3";
        public const string WZD_CFG_STEP2_GROUP = "WZD_CFG_STEP2_GROUP";
        public const string WZD_CFG_STEP2_PROXY = "WZD_CFG_STEP2_PROXY";
        public const string WZD_CFG_STEP2_NAVIGATOR = "WZD_CFG_STEP2_NAVIGATOR";
        public const string WZD_CFG_STEP2_REMOTE = "WZD_CFG_STEP2_REMOTE";
        /// <summary>
        /// The WZD_NEW_ tier has seven _STEP2_ suffixes, FILE, ERROR, NAME, DESCRIPTION, OPTIONS,
        /// EMPTY and TEMPLATE, so a prefix match on WZD_NEW_STEP returns ten names.
        /// </summary>
        public const string WZD_NEW_TITLE = "WZD_NEW_TITLE";
        public const string WZD_NEW_STEP = "WZD_NEW_STEP";
        public const string WZD_NEW_STEP1 = "WZD_NEW_STEP1";
        public const string WZD_NEW_STEP3 = "WZD_NEW_STEP3";
        public const string WZD_NEW_STEP2_FILE = "WZD_NEW_STEP2_FILE";
        public const string WZD_NEW_STEP2_ERROR = "WZD_NEW_STEP2_ERROR";
        public const string WZD_NEW_STEP2_NAME = "WZD_NEW_STEP2_NAME";
        public const string WZD_NEW_STEP2_DESCRIPTION = "WZD_NEW_STEP2_DESCRIPTION";
        public const string WZD_NEW_STEP2_OPTIONS = "WZD_NEW_STEP2_OPTIONS";
        public const string WZD_NEW_STEP2_EMPTY = "WZD_NEW_STEP2_EMPTY";
        public const string WZD_NEW_STEP2_TEMPLATE = "WZD_NEW_STEP2_TEMPLATE";
        /// <summary>
        /// LGD_TYP1 to LGD_TYP17 form one contiguous run of 17. The numbers have no leading zero,
        /// so an ordinal sort of the strings gives LGD_TYP1, LGD_TYP10 … LGD_TYP17, LGD_TYP2:
        /// anything listing them by string order will not list them by number.
        /// </summary>
        public const string LGD_TYP1 = "LGD_TYP1";
        public const string LGD_TYP2 = "LGD_TYP2";
        public const string LGD_TYP3 = "LGD_TYP3";
        public const string LGD_TYP4 = "LGD_TYP4";
        public const string LGD_TYP5 = "LGD_TYP5";
        public const string LGD_TYP6 = "LGD_TYP6";
        public const string LGD_TYP7 = "LGD_TYP7";
        public const string LGD_TYP8 = "LGD_TYP8";
        public const string LGD_TYP9 = "LGD_TYP9";
        public const string LGD_TYP10 = "LGD_TYP10";
        public const string LGD_TYP11 = "LGD_TYP11";
        public const string LGD_TYP12 = "LGD_TYP12";
        public const string LGD_TYP13 = "LGD_TYP13";
        public const string LGD_TYP14 = "LGD_TYP14";
        public const string LGD_TYP15 = "LGD_TYP15";
        public const string LGD_TYP16 = "LGD_TYP16";
        public const string LGD_TYP17 = "LGD_TYP17";
        /// <summary>
        /// 33 ADM_RACK_ names here, with four more (PRIORITY, TYPE6, CANNOT, CONFIRM_DELETE) much
        /// further down. Three numbered series here, TYPE, LEGEND and NAME, each run from 1 to 5.
        /// </summary>
        public const string ADM_RACK_TITLE = "ADM_RACK_TITLE";
        public const string ADM_RACK_SELECT = "ADM_RACK_SELECT";
        public const string ADM_RACK_OPTIONS = "ADM_RACK_OPTIONS";
        public const string ADM_RACK_COLUMN = "ADM_RACK_COLUMN";
        public const string ADM_RACK_ROW = "ADM_RACK_ROW";
        public const string ADM_RACK_SPACE = "ADM_RACK_SPACE";
        public const string ADM_RACK_LEGEND = "ADM_RACK_LEGEND";
        /// <summary>
        /// ADM_RACK_TYPE is a name and the prefix of TYPE1 to TYPE5, so a prefix match returns six
        /// names here and seven once ADM_RACK_TYPE6 below is counted.
        /// </summary>
        public const string ADM_RACK_TYPE = "ADM_RACK_TYPE";
        public const string ADM_RACK_PLEASE = "ADM_RACK_PLEASE";
        public const string ADM_RACK_TYPE1 = "ADM_RACK_TYPE1";
        public const string ADM_RACK_TYPE2 = "ADM_RACK_TYPE2";
        public const string ADM_RACK_TYPE3 = "ADM_RACK_TYPE3";
        public const string ADM_RACK_TYPE4 = "ADM_RACK_TYPE4";
        public const string ADM_RACK_TYPE5 = "ADM_RACK_TYPE5";
        public const string ADM_RACK_CREATE = "ADM_RACK_CREATE";
        public const string ADM_RACK_PREVIEW = "ADM_RACK_PREVIEW";
        /// <summary>
        /// ERR_ROW and ERR_COL put an underscore after ERR, but ADM_RACK_ERR1 puts the digit
        /// straight after it, so a search on "ADM_RACK_ERR_" misses ADM_RACK_ERR1.
        /// </summary>
        public const string ADM_RACK_ERR_ROW = "ADM_RACK_ERR_ROW";
        public const string ADM_RACK_ERR_COL = "ADM_RACK_ERR_COL";
        public const string ADM_RACK_APPLY = "ADM_RACK_APPLY";
        public const string ADM_RACK_ERR1 = "ADM_RACK_ERR1";
        public const string ADM_RACK_EDIT = "ADM_RACK_EDIT";
        public const string ADM_RACK_OK = "ADM_RACK_OK";
        public const string ADM_RACK_SAVE = "ADM_RACK_SAVE";
        /// <summary>
        /// ADM_RACK_LEGEND1 to 5 all start with ADM_RACK_LEGEND, so a prefix match on it returns
        /// six names; the NAME series has no unnumbered base name.
        /// </summary>
        public const string ADM_RACK_LEGEND1 = "ADM_RACK_LEGEND1";
        public const string ADM_RACK_LEGEND2 = "ADM_RACK_LEGEND2";
        public const string ADM_RACK_LEGEND3 = "ADM_RACK_LEGEND3";
        public const string ADM_RACK_LEGEND4 = "ADM_RACK_LEGEND4";
        public const string ADM_RACK_LEGEND5 = "ADM_RACK_LEGEND5";
        public const string ADM_RACK_NAME1 = "ADM_RACK_NAME1";
        public const string ADM_RACK_NAME2 = "ADM_RACK_NAME2";
        public const string ADM_RACK_NAME3 = "ADM_RACK_NAME3";
        public const string ADM_RACK_NAME4 = "ADM_RACK_NAME4";
        public const string ADM_RACK_NAME5 = "ADM_RACK_NAME5";
        /// <summary>
        /// Six MY_CELLAR_ names; BAR_MY_CELLAR and MSG_MY_CELLAR hold the same words under other
        /// prefixes.
        /// </summary>
        public const string MY_CELLAR_TITLE = "MY_CELLAR_TITLE";
        public const string MY_CELLAR_NAME = "MY_CELLAR_NAME";
        public const string MY_CELLAR_DSC = "MY_CELLAR_DSC";
        public const string MY_CELLAR_VERSION = "MY_CELLAR_VERSION";
        public const string MY_CELLAR_READ_ONLY = "MY_CELLAR_READ_ONLY";
        public const string MY_CELLAR_SPACE_USED = "MY_CELLAR_SPACE_USED";
        /// <summary>
        /// MNU_TOOLS_MSG is a prefix of MNU_TOOLS_MSG_TITLE, so a prefix match on it returns both.
        /// </summary>
        public const string MNU_TOOLS_ADMIN = "MNU_TOOLS_ADMIN";
        public const string MNU_TOOLS_LIST = "MNU_TOOLS_LIST";
        public const string MNU_TOOLS_RACK = "MNU_TOOLS_RACK";
        public const string MNU_TOOLS_LEGEND = "MNU_TOOLS_LEGEND";
        public const string MNU_TOOLS_MSG = "MNU_TOOLS_MSG";
        public const string MNU_TOOLS_MSG_TITLE = "MNU_TOOLS_MSG_TITLE";
        /// <summary>
        /// APP_STATUS_BAR and APP_STATUS_NONE share APP_ with APP_TITLE, whose value, unlike
        /// theirs, is not its own name.
        /// </summary>
        public const string APP_STATUS_BAR = "APP_STATUS_BAR";
        public const string APP_STATUS_NONE = "APP_STATUS_NONE";
        /// <summary>
        /// MNU_TOOLS_LNG is a name and the prefix of five more, but MSG_RESTART interrupts the run
        /// before MNU_TOOLS_LNG_CUSTOM, so the group is not contiguous.
        /// </summary>
        public const string MNU_TOOLS_LNG = "MNU_TOOLS_LNG";
        public const string MNU_TOOLS_LNG_US = "MNU_TOOLS_LNG_US";
        public const string MNU_TOOLS_LNG_FR = "MNU_TOOLS_LNG_FR";
        public const string MNU_TOOLS_LNG_DE = "MNU_TOOLS_LNG_DE";
        public const string MNU_TOOLS_LNG_ES = "MNU_TOOLS_LNG_ES";
        public const string MSG_RESTART = "MSG_RESTART";
        public const string MNU_TOOLS_LNG_CUSTOM = "MNU_TOOLS_LNG_CUSTOM";
        /// <summary>
        /// 34 WIN_ names run to WIN_UPDATE_IMG, with many more scattered below. The WINE_ names
        /// share the letters WIN but then E, not an underscore, so a prefix match on "WIN_" never
        /// returns a name such as WINE_COLOR_RED.
        /// </summary>
        public const string WIN_SNIFFER = "WIN_SNIFFER";
        public const string WIN_REF = "WIN_REF";
        public const string WIN_YEAR = "WIN_YEAR";
        public const string WIN_NOTE = "WIN_NOTE";
        public const string WIN_NAME = "WIN_NAME";
        public const string WIN_OWNER = "WIN_OWNER";
        public const string WIN_COUNTRY = "WIN_COUNTRY";
        public const string WIN_AREA = "WIN_AREA";
        public const string WIN_CEPAGE = "WIN_CEPAGE";
        public const string WIN_APP = "WIN_APP";
        public const string WIN_CATEGORY = "WIN_CATEGORY";
        public const string WIN_COLOR = "WIN_COLOR";
        public const string WIN_CLASSIFICATION = "WIN_CLASSIFICATION";
        /// <summary>
        /// WIN_IMAGE_TOO_BIG and WIN_IMAGE_BAD_FORMAT spell IMAGE, while WIN_CANNOT_LOAD_IMG,
        /// WIN_SELECT_IMG and WIN_UPDATE_IMG use IMG, so a search on either spelling finds only
        /// part of the set.
        /// </summary>
        public const string WIN_IMAGE_TOO_BIG = "WIN_IMAGE_TOO_BIG";
        public const string WIN_IMAGE_BAD_FORMAT = "WIN_IMAGE_BAD_FORMAT";
        public const string WIN_CANNOT_LOAD_IMG = "WIN_CANNOT_LOAD_IMG";
        /// <summary>
        /// WIN_BOTTLE differs from WIN_BOTTLES, declared further down, only by the final S; the two
        /// are different strings.
        /// </summary>
        public const string WIN_BOTTLE = "WIN_BOTTLE";
        public const string WIN_START_DATE = "WIN_START_DATE";
        public const string WIN_TO = "WIN_TO";
        public const string WIN_BEST_DATE = "WIN_BEST_DATE";
        public const string WIN_BUY_PRICE = "WIN_BUY_PRICE";
        public const string WIN_ESTIMATE = "WIN_ESTIMATE";
        /// <summary>
        /// WIN_TEMP is a prefix of WIN_TEMP2, declared further down, so a prefix match on WIN_TEMP
        /// returns both.
        /// </summary>
        public const string WIN_TEMP = "WIN_TEMP";
        public const string WIN_DEGREE = "WIN_DEGREE";
        public const string WIN_COMMENT = "WIN_COMMENT";
        public const string WIN_SAVE_BEFORE_EXIT = "WIN_SAVE_BEFORE_EXIT";
        /// <summary>
        /// Five WIN_TAB_ names, declared together: INFO, RACK, SALES, NOTES, IMAGE.
        /// </summary>
        public const string WIN_TAB_INFO = "WIN_TAB_INFO";
        public const string WIN_TAB_RACK = "WIN_TAB_RACK";
        public const string WIN_TAB_SALES = "WIN_TAB_SALES";
        public const string WIN_TAB_NOTES = "WIN_TAB_NOTES";
        public const string WIN_TAB_IMAGE = "WIN_TAB_IMAGE";
        public const string WIN_NEW = "WIN_NEW";
        public const string WIN_SELECT_IMG = "WIN_SELECT_IMG";
        public const string WIN_UPDATE_IMG = "WIN_UPDATE_IMG";
        /// <summary>
        /// 18 LST_ names. LST_ERROR is a prefix of LST_ERROR_VALUE and LST_ERROR_NAME, so matching
        /// on LST_ERROR returns three.
        /// </summary>
        public const string LST_TITLE = "LST_TITLE";
        public const string LST_SELECT = "LST_SELECT";
        public const string LST_LOADING = "LST_LOADING";
        public const string LST_LOADED = "LST_LOADED";
        public const string LST_ERROR = "LST_ERROR";
        public const string LST_UPDATE_OK = "LST_UPDATE_OK";
        public const string LST_INSERT_OK = "LST_INSERT_OK";
        public const string LST_SUB_SELECT = "LST_SUB_SELECT";
        public const string LST_ERROR_VALUE = "LST_ERROR_VALUE";
        public const string LST_PHONE = "LST_PHONE";
        public const string LST_ZIP = "LST_ZIP";
        public const string LST_ADDRESS = "LST_ADDRESS";
        public const string LST_NAME = "LST_NAME";
        public const string LST_ERROR_NAME = "LST_ERROR_NAME";
        public const string LST_WEB = "LST_WEB";
        public const string LST_EMAIL = "LST_EMAIL";
        public const string LST_FAX = "LST_FAX";
        public const string LST_CITY = "LST_CITY";
        /// <summary>
        /// Nine OBJ_ names. OBJ_TYPEOFWINE and OBJ_BOTTLETYPE run their words together with no
        /// underscore, so a search on "TYPE_" finds neither.
        /// </summary>
        public const string OBJ_COUNTRY = "OBJ_COUNTRY";
        public const string OBJ_AREA = "OBJ_AREA";
        public const string OBJ_CLASSIFICATION = "OBJ_CLASSIFICATION";
        public const string OBJ_NAME = "OBJ_NAME";
        public const string OBJ_TYPEOFWINE = "OBJ_TYPEOFWINE";
        public const string OBJ_BOTTLETYPE = "OBJ_BOTTLETYPE";
        public const string OBJ_CATEGORY = "OBJ_CATEGORY";
        public const string OBJ_OWNER = "OBJ_OWNER";
        public const string OBJ_PROVIDER = "OBJ_PROVIDER";
        /// <summary>
        /// WIN_RCK_SHOW_CHOOSE_ITEMS and WIN_RCK_CHOOSE_ITEMS_TITLE share WIN_RCK_ but have two
        /// MSG_ names between them.
        /// </summary>
        public const string WIN_RCK_SHOW_CHOOSE_ITEMS = "WIN_RCK_SHOW_CHOOSE_ITEMS";
        public const string MSG_ADD_RACK = "MSG_ADD_RACK";
        public const string MSG_MY_CELLAR = "MSG_MY_CELLAR";
        public const string WIN_RCK_CHOOSE_ITEMS_TITLE = "WIN_RCK_CHOOSE_ITEMS_TITLE";
        /// <summary>
        /// Three CUSTOM_ names, YES, NO and ALWAYS; none is a prefix of another.
        /// </summary>
        public const string CUSTOM_YES = "CUSTOM_YES";
        public const string CUSTOM_NO = "CUSTOM_NO";
        public const string CUSTOM_ALWAYS = "CUSTOM_ALWAYS";
        public const string MSG_CHOOSE_ITEMS = "MSG_CHOOSE_ITEMS";
        public const string RACK_NEW_WINE_NAME = "RACK_NEW_WINE_NAME";
        /// <summary>
        /// MSG_CREATE_CONSUME_ITEM is a prefix of MSG_CREATE_CONSUME_ITEM_TITLE, while
        /// MSG_CREATE_ITEM, near the top, is a prefix of neither because CONSUME sits between
        /// CREATE and ITEM.
        /// </summary>
        public const string MSG_CREATE_CONSUME_ITEM = "MSG_CREATE_CONSUME_ITEM";
        public const string MSG_CREATE_CONSUME_ITEM_TITLE = "MSG_CREATE_CONSUME_ITEM_TITLE";
        public const string MSG_CREATE_SALES_ITEM = "MSG_CREATE_SALES_ITEM";
        /// <summary>
        /// CURRENCY splits the SALES_ names into eleven before it and twelve after, three
        /// SALES_MNU_ and nine others. SALES_ITEMS_ has three: SOLD, TOTAL, CONSUME.
        /// </summary>
        public const string SALES_TITLE = "SALES_TITLE";
        public const string SALES_DATE = "SALES_DATE";
        public const string SALES_PROVIDER = "SALES_PROVIDER";
        public const string SALES_PURCHASE = "SALES_PURCHASE";
        public const string SALES_UNIT_PRICE = "SALES_UNIT_PRICE";
        public const string SALES_CONSUME = "SALES_CONSUME";
        public const string SALES_COMMENT = "SALES_COMMENT";
        public const string SALES_DELETE_DIALOG = "SALES_DELETE_DIALOG";
        public const string SALES_ITEMS_SOLD = "SALES_ITEMS_SOLD";
        public const string SALES_ITEMS_TOTAL = "SALES_ITEMS_TOTAL";
        public const string SALES_ITEMS_CONSUME = "SALES_ITEMS_CONSUME";
        /// <summary>
        /// CURRENCY is a prefix of CURRENCY_PDF, declared further down, so a prefix match returns
        /// both.
        /// </summary>
        public const string CURRENCY = "CURRENCY";
        public const string SALES_MNU_OPEN = "SALES_MNU_OPEN";
        public const string SALES_MNU_DELETE = "SALES_MNU_DELETE";
        public const string SALES_MNU_CANCEL_DELETE = "SALES_MNU_CANCEL_DELETE";
        public const string SALES_NEW = "SALES_NEW";
        public const string SALES_STATS = "SALES_STATS";
        public const string SALES_BOTTLES_BUY = "SALES_BOTTLES_BUY";
        public const string SALES_AVG_BUY_PRICE = "SALES_AVG_BUY_PRICE";
        public const string SALES_BOTTLES_CONSUME = "SALES_BOTTLES_CONSUME";
        public const string SALES_TOTAL_PRICE = "SALES_TOTAL_PRICE";
        public const string SALES_TOTAL_BOTTLES = "SALES_TOTAL_BOTTLES";
        public const string SALES_ESTIMATE_PRICE = "SALES_ESTIMATE_PRICE";
        public const string SALES_MANUAL = "SALES_MANUAL";
        /// <summary>
        /// 35 NOTE_ names whose short suffixes are kept as written. NOTE_COM is a prefix of
        /// NOTE_COMPLEXITY and NOTE_COMMENT, so a prefix match on NOTE_COM returns three; NOTE_DOM
        /// is not a prefix of NOTE_CDOM.
        /// </summary>
        public const string NOTE_COMPLEXITY = "NOTE_COMPLEXITY";
        public const string NOTE_TITLE = "NOTE_TITLE";
        public const string NOTE_INFOS = "NOTE_INFOS";
        public const string NOTE_PARTI = "NOTE_PARTI";
        public const string NOTE_DISPLAY = "NOTE_DISPLAY";
        public const string NOTE_CARA = "NOTE_CARA";
        public const string NOTE_DATE = "NOTE_DATE";
        public const string NOTE_VISUAL_TITLE = "NOTE_VISUAL_TITLE";
        public const string NOTE_COMMENT = "NOTE_COMMENT";
        public const string NOTE_TEINTE = "NOTE_TEINTE";
        public const string NOTE_HAR = "NOTE_HAR";
        public const string NOTE_TOM = "NOTE_TOM";
        public const string NOTE_QUA = "NOTE_QUA";
        public const string NOTE_DEV = "NOTE_DEV";
        public const string NOTE_SQE = "NOTE_SQE";
        public const string NOTE_MAT = "NOTE_MAT";
        public const string NOTE_PUI = "NOTE_PUI";
        public const string NOTE_FIN = "NOTE_FIN";
        public const string NOTE_PAI = "NOTE_PAI";
        public const string NOTE_GUS_TITLE = "NOTE_GUS_TITLE";
        public const string NOTE_INTENSITY = "NOTE_INTENSITY";
        public const string NOTE_OLF_VISUAL = "NOTE_OLF_VISUAL";
        public const string NOTE_COM = "NOTE_COM";
        public const string NOTE_CCAR = "NOTE_CCAR";
        public const string NOTE_CHAR = "NOTE_CHAR";
        public const string NOTE_CVII = "NOTE_CVII";
        public const string NOTE_CVIC = "NOTE_CVIC";
        public const string NOTE_COFI = "NOTE_COFI";
        public const string NOTE_COFD = "NOTE_COFD";
        public const string NOTE_CCON = "NOTE_CCON";
        public const string NOTE_CSKE = "NOTE_CSKE";
        public const string NOTE_CMAT = "NOTE_CMAT";
        public const string NOTE_CDOM = "NOTE_CDOM";
        public const string NOTE_CARO = "NOTE_CARO";
        public const string NOTE_DOM = "NOTE_DOM";
        /// <summary>
        /// Ten CBAR_ names here; CBAR_EXCEL and CBAR_PERSO are declared beside WIN_GRID_TITLE,
        /// twelve in all.
        /// </summary>
        public const string CBAR_HELP = "CBAR_HELP";
        public const string CBAR_LEGENDS = "CBAR_LEGENDS";
        public const string CBAR_RACKS = "CBAR_RACKS";
        public const string CBAR_SAVE = "CBAR_SAVE";
        public const string CBAR_CANCEL = "CBAR_CANCEL";
        public const string CBAR_TEMPLATE = "CBAR_TEMPLATE";
        public const string CBAR_NEW_NOTE = "CBAR_NEW_NOTE";
        public const string CBAR_NEW_PURCHASE = "CBAR_NEW_PURCHASE";
        public const string CBAR_RACK_ITEMS = "CBAR_RACK_ITEMS";
        public const string CBAR_CLIPBOARD_IMAGE = "CBAR_CLIPBOARD_IMAGE";
        /// <summary>
        /// Nine FOOD_ names. The four FOOD_COLOR_ suffixes (RED, ROSY, WHITE, LIQUEUR) are a subset
        /// of the six WINE_COLOR_ suffixes, which add CHAMP and MISC, so a map from WINE_COLOR_ to
        /// FOOD_COLOR_ has no target for those two.
        /// </summary>
        public const string FOOD_TITLE = "FOOD_TITLE";
        public const string FOOD_SUB_TITLE = "FOOD_SUB_TITLE";
        public const string FOOD_SEARCH = "FOOD_SEARCH";
        public const string FOOD_HELP = "FOOD_HELP";
        public const string FOOD_CAT = "FOOD_CAT";
        public const string FOOD_COLOR_RED = "FOOD_COLOR_RED";
        public const string FOOD_COLOR_ROSY = "FOOD_COLOR_ROSY";
        public const string FOOD_COLOR_WHITE = "FOOD_COLOR_WHITE";
        public const string FOOD_COLOR_LIQUEUR = "FOOD_COLOR_LIQUEUR";
        /// <summary>
        /// Fifteen SNIF_ names. SNIF_ERROR is a prefix of SNIF_ERROR_TITLE and SNIF_ERROR_DSC;
        /// WIN_SNIFFER and the MAIN_CB_SNIFFER_ pair spell SNIFFER with no underscore after SNIF,
        /// so they fall outside this prefix.
        /// </summary>
        public const string SNIF_TITLE = "SNIF_TITLE";
        public const string SNIF_CONNECTING = "SNIF_CONNECTING";
        public const string SNIF_INIT = "SNIF_INIT";
        public const string SNIF_DISPLAY = "SNIF_DISPLAY";
        public const string SNIF_RETRIEVE = "SNIF_RETRIEVE";
        public const string SNIF_ERROR = "SNIF_ERROR";
        public const string SNIF_CLOSE = "SNIF_CLOSE";
        public const string SNIF_ERROR_TITLE = "SNIF_ERROR_TITLE";
        public const string SNIF_ERROR_DSC = "SNIF_ERROR_DSC";
        public const string SNIF_CANCEL_REQUEST = "SNIF_CANCEL_REQUEST";
        public const string SNIF_ZERO = "SNIF_ZERO";
        public const string SNIF_RESULT = "SNIF_RESULT";
        public const string SNIF_FINISH = "SNIF_FINISH";
        public const string SNIF_WORKING = "SNIF_WORKING";
        public const string SNIF_BUY = "SNIF_BUY";
        /// <summary>
        /// RACK_MENU_OPT4 continues RACK_MENU_OPT1 to OPT3, declared well above.
        /// </summary>
        public const string RACK_MENU_OPT4 = "RACK_MENU_OPT4";
        public const string RACK_CREATE_REPORT = "RACK_CREATE_REPORT";
        public const string MSG_REPORT_ERROR = "MSG_REPORT_ERROR";
        /// <summary>
        /// MSG_SHELL_ERROR and MSG_SHELL_REPORT are the two MSG_SHELL_ names, while
        /// MSG_REPORT_ERROR puts the same two words the other way round.
        /// </summary>
        public const string MSG_SHELL_ERROR = "MSG_SHELL_ERROR";
        public const string MSG_SHELL_REPORT = "MSG_SHELL_REPORT";
        /// <summary>
        /// MISMATCH is split by an underscore, so a search on "MISMATCH" misses this name.
        /// </summary>
        public const string MSG_MIS_MATCH_VERSION = "MSG_MIS_MATCH_VERSION";
        public const string MSG_CELLAR_READONLY = "MSG_CELLAR_READONLY";
        public const string WIN_LIST = "WIN_LIST";
        public const string BTN_SEARCH = "BTN_SEARCH";
        /// <summary>
        /// WIN_GRID_TITLE is joined by WIN_GRID_BOTTLES and WIN_GRID_PRICE further down;
        /// WIN_GRIL_ALL is spelt with GRIL and is missed by a search on WIN_GRID_.
        /// </summary>
        public const string WIN_GRID_TITLE = "WIN_GRID_TITLE";
        public const string CBAR_EXCEL = "CBAR_EXCEL";
        public const string CBAR_PERSO = "CBAR_PERSO";
        /// <summary>
        /// The thirteenth BAR_ name, apart from the other twelve.
        /// </summary>
        public const string BAR_MY_TEXT_CELLAR = "BAR_MY_TEXT_CELLAR";
        /// <summary>
        /// GRID_EXCEL_OK starts with GRID_, not WIN_GRID_ or CBAR_, though it sits beside
        /// CBAR_EXCEL.
        /// </summary>
        public const string GRID_EXCEL_OK = "GRID_EXCEL_OK";
        /// <summary>
        /// Seven PERSO_ names, with ADD/REMOVE, UP/DOWN and HIDE/SHOW declared as adjacent pairs
        /// around PERSO_TITLE.
        /// </summary>
        public const string PERSO_ADD = "PERSO_ADD";
        public const string PERSO_REMOVE = "PERSO_REMOVE";
        public const string PERSO_UP = "PERSO_UP";
        public const string PERSO_DOWN = "PERSO_DOWN";
        public const string PERSO_TITLE = "PERSO_TITLE";
        public const string PERSO_HIDE = "PERSO_HIDE";
        public const string PERSO_SHOW = "PERSO_SHOW";
        /// <summary>
        /// Six WINE_COLOR_ names; their order differs from FOOD_COLOR_, with WHITE before ROSY
        /// here.
        /// </summary>
        public const string WINE_COLOR_RED = "WINE_COLOR_RED";
        public const string WINE_COLOR_WHITE = "WINE_COLOR_WHITE";
        public const string WINE_COLOR_ROSY = "WINE_COLOR_ROSY";
        public const string WINE_COLOR_LIQUEUR = "WINE_COLOR_LIQUEUR";
        public const string WINE_COLOR_CHAMP = "WINE_COLOR_CHAMP";
        public const string WINE_COLOR_MISC = "WINE_COLOR_MISC";
        /// <summary>
        /// Six MOD_ names; MOD_DELETE is a prefix of MOD_DELETE_ITEM.
        /// </summary>
        public const string MOD_TITLE = "MOD_TITLE";
        public const string MOD_DELETE = "MOD_DELETE";
        public const string MOD_DELETE_ITEM = "MOD_DELETE_ITEM";
        public const string MOD_CREATE_ITEM = "MOD_CREATE_ITEM";
        public const string MOD_ERROR = "MOD_ERROR";
        public const string MOD_OK = "MOD_OK";
        /// <summary>
        /// Five SCRIPT_ names here and four more (MSG_SAVED, OPEN, NEW, SAVE) further down;
        /// MNU_SCRIPT, MNU_CONFIG_SCRIPT and the MAIN_CB_SCRIPT_ pair hold SCRIPT under other
        /// prefixes.
        /// </summary>
        public const string SCRIPT_TITLE = "SCRIPT_TITLE";
        public const string SCRIPT_EXEC_ERROR = "SCRIPT_EXEC_ERROR";
        public const string SCRIPT_ERROR_COMPIL = "SCRIPT_ERROR_COMPIL";
        public const string SCRIPT_SUCCESS = "SCRIPT_SUCCESS";
        public const string SCRIPT_EXECUTE = "SCRIPT_EXECUTE";
        public const string MNU_SCRIPT = "MNU_SCRIPT";
        /// <summary>
        /// RACK_MENU_PRINT and RACK_MENU_EXPORT join the RACK_MENU_ names declared near the top.
        /// </summary>
        public const string RACK_MENU_PRINT = "RACK_MENU_PRINT";
        public const string RACK_MENU_EXPORT = "RACK_MENU_EXPORT";
        public const string WIN_TEMP2 = "WIN_TEMP2";
        public const string WIN_FOOD = "WIN_FOOD";
        public const string CURRENCY_PDF = "CURRENCY_PDF";
        /// <summary>
        /// WINE_CELLAR_BOOK is a prefix of WINE_CELLAR_BOOK_1 and _2, whose digits follow an
        /// underscore, unlike the LGD_TYP series.
        /// </summary>
        public const string WINE_CELLAR_BOOK = "WINE_CELLAR_BOOK";
        public const string WINE_CELLAR_BOOK_1 = "WINE_CELLAR_BOOK_1";
        public const string WINE_CELLAR_BOOK_2 = "WINE_CELLAR_BOOK_2";
        public const string WINE_CREATE_REPORT = "WINE_CREATE_REPORT";
        /// <summary>
        /// RPT_PROGRESS_TITLE and _TEXT form a pair; the RK_CENTER_ names here gain a third,
        /// RK_CENTER_PRINT_WINES_GRID, near the end of the class.
        /// </summary>
        public const string RPT_PROGRESS_TITLE = "RPT_PROGRESS_TITLE";
        public const string RPT_PROGRESS_TEXT = "RPT_PROGRESS_TEXT";
        public const string RK_CENTER_PRINT_ALL_RACKS = "RK_CENTER_PRINT_ALL_RACKS";
        public const string RK_CENTER_PRINT_ALL_OPEN_WINES = "RK_CENTER_PRINT_ALL_OPEN_WINES";
        /// <summary>
        /// WINE_EXPORT is a prefix of WINE_EXPORT_MSG.
        /// </summary>
        public const string WINE_EXPORT = "WINE_EXPORT";
        public const string WINE_EXPORT_MSG = "WINE_EXPORT_MSG";
        public const string MSG_EXPORT_ERROR = "MSG_EXPORT_ERROR";
        public const string MSG_IMPORT_ERROR = "MSG_IMPORT_ERROR";
        public const string MNU_ABOUT_VINOXML = "MNU_ABOUT_VINOXML";

        public const string MSG_NOT_SUPPORTED_RESOLUTION = "MSG_NOT_SUPPORTED_RESOLUTION";
        public const string MSG_RACK_PROPERTIES_OUT_OF_RANGE = "MSG_RACK_PROPERTIES_OUT_OF_RANGE";
        /// <summary>
        /// ADM_RACK_TYPE6 continues TYPE1 to TYPE5, declared in the main ADM_RACK_ block above.
        /// </summary>
        public const string ADM_RACK_PRIORITY = "ADM_RACK_PRIORITY";
        public const string ADM_RACK_TYPE6 = "ADM_RACK_TYPE6";
        public const string ADM_RACK_CANNOT = "ADM_RACK_CANNOT";
        public const string ADM_RACK_CONFIRM_DELETE = "ADM_RACK_CONFIRM_DELETE";
        /// <summary>
        /// WIN_CMD_DELETE is a prefix of WIN_CMD_DELETE_NEW; the other WIN_CMD_ names (NEW_TRACK,
        /// ERROR, MAX_TRACKERS) sit among the TRACK_ names below.
        /// </summary>
        public const string WIN_CMD_DELETE = "WIN_CMD_DELETE";
        public const string WIN_CMD_DELETE_NEW = "WIN_CMD_DELETE_NEW";
        public const string WIN_CONFIRM_DELETE = "WIN_CONFIRM_DELETE";
        public const string WIN_CANNOT_OPEN_WINE = "WIN_CANNOT_OPEN_WINE";
        public const string SCRIPT_MSG_SAVED = "SCRIPT_MSG_SAVED";
        public const string SCRIPT_OPEN = "SCRIPT_OPEN";
        public const string SCRIPT_NEW = "SCRIPT_NEW";
        public const string SCRIPT_SAVE = "SCRIPT_SAVE";
        /// <summary>
        /// Two ADM_LEGEND_MORE_ names; they are not under ADM_RACK_LEGEND or LGD_.
        /// </summary>
        public const string ADM_LEGEND_MORE_ABOUT = "ADM_LEGEND_MORE_ABOUT";
        public const string ADM_LEGEND_MORE_EXCLUSIF = "ADM_LEGEND_MORE_EXCLUSIF";
        public const string WIN_MORE_DISH = "WIN_MORE_DISH";
        public const string MNU_TOOLS_RENDERER = "MNU_TOOLS_RENDERER";
        public const string MSG_CLOSE_MIBETO = "MSG_CLOSE_MIBETO";
        public const string MNU_CONFIG_SCRIPT = "MNU_CONFIG_SCRIPT";
        /// <summary>
        /// MNU_LIVE is a name and the prefix of five more; MNU_LOADED_SERVICES is not in this
        /// family though it ends like MNU_LIVE_SERVICES.
        /// </summary>
        public const string MNU_LIVE = "MNU_LIVE";
        public const string MNU_LIVE_MORE = "MNU_LIVE_MORE";
        public const string MNU_LIVE_SERVICES = "MNU_LIVE_SERVICES";
        public const string MNU_LIVE_CONNECT = "MNU_LIVE_CONNECT";
        public const string MNU_LIVE_DISCONNECT = "MNU_LIVE_DISCONNECT";
        public const string MNU_LIVE_HOME = "MNU_LIVE_HOME";
        /// <summary>
        /// MSG_LIVE_ names are spread: six here, then DISCONNECTED, REQUIRE_ACCOUNT, INSTALLING,
        /// UNINSTALLING, ABOUT, TIMEOUT and ALREADY_CONNECTED below. An unanchored search on
        /// "CONNECTED" matches CONNECTED, DISCONNECTED and ALREADY_CONNECTED.
        /// </summary>
        public const string MSG_LIVE_CONNECTED = "MSG_LIVE_CONNECTED";
        public const string MSG_LIVE_CN_WAIT = "MSG_LIVE_CN_WAIT";
        public const string MSG_LIVE_SERVER_ERROR = "MSG_LIVE_SERVER_ERROR";
        public const string MSG_LIVE_ACCOUNT_ERROR = "MSG_LIVE_ACCOUNT_ERROR";
        public const string MSG_LIVE_MAX_LIMIT = "MSG_LIVE_MAX_LIMIT";
        public const string MSG_LIVE_WELCOME = "MSG_LIVE_WELCOME";
        /// <summary>
        /// LIV_WND_ has five names here plus LIV_WND_AUTOCONNECT below. The LIV_ prefix does not
        /// match MSG_LIVE_ or MNU_LIVE_ names, since those have E after LIV.
        /// </summary>
        public const string LIV_WND_TITLE = "LIV_WND_TITLE";
        public const string LIV_WND_LABEL = "LIV_WND_LABEL";
        public const string LIV_WND_CREATE_ACCOUNT = "LIV_WND_CREATE_ACCOUNT";
        public const string LIV_WND_EMAIL = "LIV_WND_EMAIL";
        public const string LIV_WND_PWD = "LIV_WND_PWD";
        public const string MSG_LIVE_DISCONNECTED = "MSG_LIVE_DISCONNECTED";
        /// <summary>
        /// DEF_APP_TEXT_CONNECTED and DEF_APP_TEXT_NONE form a pair.
        /// </summary>
        public const string DEF_APP_TEXT_CONNECTED = "DEF_APP_TEXT_CONNECTED";
        public const string DEF_APP_TEXT_NONE = "DEF_APP_TEXT_NONE";
        public const string LIV_WND_AUTOCONNECT = "LIV_WND_AUTOCONNECT";
        /// <summary>
        /// LIV_MSG_UPDATE and LIV_MSG_STOP are split by MNU_LOADED_SERVICES.
        /// </summary>
        public const string LIV_MSG_UPDATE = "LIV_MSG_UPDATE";
        public const string MNU_LOADED_SERVICES = "MNU_LOADED_SERVICES";
        public const string LIV_MSG_STOP = "LIV_MSG_STOP";
        public const string LIV_HOME_CONNECT = "LIV_HOME_CONNECT";
        public const string MSG_LIVE_REQUIRE_ACCOUNT = "MSG_LIVE_REQUIRE_ACCOUNT";
        /// <summary>
        /// Eight ADD_REM_ names. ADD_REM_UNINSTALL is a prefix of ADD_REM_UNINSTALL_TITLE, but
        /// ADD_REM_INSTALL is not a prefix of ADD_REM_UNINSTALL because of the UN.
        /// </summary>
        public const string ADD_REM_AVAILABLE_TITLE = "ADD_REM_AVAILABLE_TITLE";
        public const string ADD_REM_UNINSTALL_TITLE = "ADD_REM_UNINSTALL_TITLE";
        public const string ADD_REM_UNINSTALL = "ADD_REM_UNINSTALL";
        public const string ADD_REM_INSTALL = "ADD_REM_INSTALL";
        public const string ADD_REM_SUPPORT = "ADD_REM_SUPPORT";
        public const string ADD_REM_TITLE = "ADD_REM_TITLE";
        public const string ADD_REM_MSG_INSTALL = "ADD_REM_MSG_INSTALL";
        public const string ADD_REM_MSG_UNINSTALL = "ADD_REM_MSG_UNINSTALL";
        public const string MSG_LIVE_INSTALLING = "MSG_LIVE_INSTALLING";
        public const string MSG_LIVE_UNINSTALLING = "MSG_LIVE_UNINSTALLING";
        /// <summary>
        /// MSG_ERR_INSTALLER spells ERR where most MSG_ names use ERROR, so a search on "_ERROR"
        /// misses it.
        /// </summary>
        public const string MSG_ERR_INSTALLER = "MSG_ERR_INSTALLER";
        public const string MSG_LIVE_ABOUT = "MSG_LIVE_ABOUT";
        /// <summary>
        /// TRACK_ names run with WIN_CMD_ names between them: six TRACK_MNU_, two TRACK_MSG_, four
        /// TRACK_TYP and five TRACK_INF_. TRACK_MNU_OPEN is a prefix of TRACK_MNU_OPEN_WINE;
        /// TRACK_MNU_ACTIVATE is not a prefix of TRACK_MNU_DEACTIVATE.
        /// </summary>
        public const string TRACK_WIN_TITLE = "TRACK_WIN_TITLE";
        /// <summary>
        /// These values keep mixed case exactly as the identifiers do. .NET string equality is
        /// ordinal and case-sensitive by default, so "TRACK_RED" does not equal TRACK_Red.
        /// </summary>
        public const string TRACK_Red = "TRACK_Red";
        public const string TRACK_Orange = "TRACK_Orange";
        public const string TRACK_Green = "TRACK_Green";
        public const string TRACK_None = "TRACK_None";
        /// <summary>
        /// Four TRACK_ANS_ names with mixed-case endings, bound by the same case rule as the colour
        /// names above.
        /// </summary>
        public const string TRACK_ANS_Bottle = "TRACK_ANS_Bottle";
        public const string TRACK_ANS_Best = "TRACK_ANS_Best";
        public const string TRACK_ANS_Consume = "TRACK_ANS_Consume";
        public const string TRACK_ANS_Date = "TRACK_ANS_Date";
        public const string TRACK_MNU_NEW = "TRACK_MNU_NEW";
        public const string TRACK_MNU_OPEN = "TRACK_MNU_OPEN";
        public const string TRACK_MNU_DELETE = "TRACK_MNU_DELETE";
        public const string TRACK_MNU_ACTIVATE = "TRACK_MNU_ACTIVATE";
        public const string TRACK_MNU_DEACTIVATE = "TRACK_MNU_DEACTIVATE";
        public const string TRACK_MNU_OPEN_WINE = "TRACK_MNU_OPEN_WINE";
        public const string TRACK_MSG_DELETE = "TRACK_MSG_DELETE";
        public const string TRACK_MSG_WIN_OPENED = "TRACK_MSG_WIN_OPENED";
        /// <summary>
        /// TRACK_TYP1 to TRACK_TYP4 put the digit straight after TYP, like LGD_TYP.
        /// </summary>
        public const string TRACK_TYP1 = "TRACK_TYP1";
        public const string TRACK_TYP2 = "TRACK_TYP2";
        public const string TRACK_TYP3 = "TRACK_TYP3";
        public const string TRACK_TYP4 = "TRACK_TYP4";
        public const string TRACK_INF_TITLE = "TRACK_INF_TITLE";
        public const string WIN_CMD_NEW_TRACK = "WIN_CMD_NEW_TRACK";
        public const string WIN_CMD_ERROR = "WIN_CMD_ERROR";
        public const string TRACK_WINE_DELETED = "TRACK_WINE_DELETED";
        public const string TRACK_INF_TYPE = "TRACK_INF_TYPE";
        public const string TRACK_INF_ACTIVE = "TRACK_INF_ACTIVE";
        public const string WIN_CMD_MAX_TRACKERS = "WIN_CMD_MAX_TRACKERS";
        public const string TRACK_INF_ALERT = "TRACK_INF_ALERT";
        public const string TRACK_INF_CURRENT_YEAR = "TRACK_INF_CURRENT_YEAR";
        /// <summary>
        /// WIN_GRID_BOTTLES and WIN_GRID_PRICE join WIN_GRID_TITLE, declared earlier.
        /// </summary>
        public const string WIN_GRID_BOTTLES = "WIN_GRID_BOTTLES";
        public const string WIN_GRID_PRICE = "WIN_GRID_PRICE";
        /// <summary>
        /// MAIN_CB_ names mostly come as _CAPTION/_TEXT pairs sharing a middle word, but order
        /// varies (PROP puts CAPTION first, SECURITY puts TEXT first) and MAIN_CB_RECENTS_FILES has
        /// neither ending; pair them by middle word, not position.
        /// </summary>
        public const string MAIN_CB_PROP_CAPTION = "MAIN_CB_PROP_CAPTION";
        public const string MAIN_CB_PROP_TEXT = "MAIN_CB_PROP_TEXT";
        public const string MAIN_CB_VISUAL_CAPTION = "MAIN_CB_VISUAL_CAPTION";
        public const string MAIN_CB_VISUAL_TEXT = "MAIN_CB_VISUAL_TEXT";
        public const string MAIN_CB_TEMPLATE_CAPTION = "MAIN_CB_TEMPLATE_CAPTION";
        public const string MAIN_CB_TEMPLATE_TEXT = "MAIN_CB_TEMPLATE_TEXT";
        public const string MAIN_CB_NEWCELLAR_CAPTION = "MAIN_CB_NEWCELLAR_CAPTION";
        public const string MAIN_CB_NEWCELLAR_TEXT = "MAIN_CB_NEWCELLAR_TEXT";
        /// <summary>
        /// WIN_GROUP1 to 3 each have three forms, bare, _CAPTION and _TEXT; the bare names sit here
        /// and the other six further down, so WIN_GROUP1 matches three names by prefix.
        /// </summary>
        public const string WIN_GROUP1 = "WIN_GROUP1";
        public const string WIN_GROUP2 = "WIN_GROUP2";
        public const string WIN_GROUP3 = "WIN_GROUP3";
        public const string MAIN_CB_LIST_CAPTION = "MAIN_CB_LIST_CAPTION";
        public const string MAIN_CB_LIST_TEXT = "MAIN_CB_LIST_TEXT";
        public const string MAIN_CB_SECURITY_TEXT = "MAIN_CB_SECURITY_TEXT";
        public const string MAIN_CB_SECURITY_CAPTION = "MAIN_CB_SECURITY_CAPTION";
        public const string MAIN_CB_HELP_TEXT = "MAIN_CB_HELP_TEXT";
        public const string MAIN_CB_HELP_CAPTION = "MAIN_CB_HELP_CAPTION";
        public const string MAIN_CB_ADMIN_TEXT = "MAIN_CB_ADMIN_TEXT";
        public const string MAIN_CB_ADMIN_CAPTION = "MAIN_CB_ADMIN_CAPTION";
        public const string MAIN_CB_RECENTS_FILES = "MAIN_CB_RECENTS_FILES";
        public const string MAIN_CB_SNIFFER_CAPTION = "MAIN_CB_SNIFFER_CAPTION";
        public const string MAIN_CB_SNIFFER_TEXT = "MAIN_CB_SNIFFER_TEXT";
        public const string MAIN_CB_DISH_CAPTION = "MAIN_CB_DISH_CAPTION";
        public const string MAIN_CB_DISH_TEXT = "MAIN_CB_DISH_TEXT";
        public const string MAIN_CB_SCRIPT_CAPTION = "MAIN_CB_SCRIPT_CAPTION";
        public const string MAIN_CB_SCRIPT_TEXT = "MAIN_CB_SCRIPT_TEXT";
        public const string MAIN_CB_VINO_CAPTION = "MAIN_CB_VINO_CAPTION";
        public const string MAIN_CB_VINO_TEXT = "MAIN_CB_VINO_TEXT";
        /// <summary>
        /// WIN_TIP_LIST, WIN_STATS and WIN_MANUAL come as _CAPTION/_TEXT pairs; WIN_ALLOW_CEP_ adds
        /// a third name, _NONE.
        /// </summary>
        public const string WIN_TIP_LIST_CAPTION = "WIN_TIP_LIST_CAPTION";
        public const string WIN_TIP_LIST_TEXT = "WIN_TIP_LIST_TEXT";
        public const string WIN_GROUP1_CAPTION = "WIN_GROUP1_CAPTION";
        public const string WIN_GROUP2_CAPTION = "WIN_GROUP2_CAPTION";
        public const string WIN_GROUP3_CAPTION = "WIN_GROUP3_CAPTION";
        public const string WIN_GROUP1_TEXT = "WIN_GROUP1_TEXT";
        public const string WIN_GROUP2_TEXT = "WIN_GROUP2_TEXT";
        public const string WIN_GROUP3_TEXT = "WIN_GROUP3_TEXT";
        public const string WIN_ALLOW_CEP_CAPTION = "WIN_ALLOW_CEP_CAPTION";
        public const string WIN_ALLOW_CEP_TEXT = "WIN_ALLOW_CEP_TEXT";
        public const string WIN_ALLOW_CEP_NONE = "WIN_ALLOW_CEP_NONE";
        public const string WIN_STATS_CAPTION = "WIN_STATS_CAPTION";
        public const string WIN_STATS_TEXT = "WIN_STATS_TEXT";
        public const string WIN_MANUAL_CAPTION = "WIN_MANUAL_CAPTION";
        public const string WIN_MANUAL_TEXT = "WIN_MANUAL_TEXT";
        public const string WIN_MSG_ALERT_BOTTLES = "WIN_MSG_ALERT_BOTTLES";
        public const string MAIN_CB_WINE_CAPTION = "MAIN_CB_WINE_CAPTION";
        public const string MAIN_CB_WINE_TEXT = "MAIN_CB_WINE_TEXT";
        /// <summary>
        /// Eight CHECK_WIN_ names, declared together.
        /// </summary>
        public const string CHECK_WIN_TITLE = "CHECK_WIN_TITLE";
        public const string CHECK_WIN_SUB_TITLE = "CHECK_WIN_SUB_TITLE";
        public const string CHECK_WIN_TEXT = "CHECK_WIN_TEXT";
        public const string CHECK_WIN_DONT_SHOW = "CHECK_WIN_DONT_SHOW";
        public const string CHECK_WIN_SKIP = "CHECK_WIN_SKIP";
        public const string CHECK_WIN_ADD = "CHECK_WIN_ADD";
        public const string CHECK_WIN_REMOVE = "CHECK_WIN_REMOVE";
        public const string CHECK_WIN_SALES = "CHECK_WIN_SALES";
        public const string MAIN_CB_THUMB_CAPTION = "MAIN_CB_THUMB_CAPTION";
        public const string MAIN_CB_THUMB_TEXT = "MAIN_CB_THUMB_TEXT";
        public const string MAIN_CB_SEARCH_CAPTION = "MAIN_CB_SEARCH_CAPTION";
        public const string MAIN_CB_SEARCH_TEXT = "MAIN_CB_SEARCH_TEXT";
        public const string MSG_ACTIVATE_CHECK = "MSG_ACTIVATE_CHECK";
        public const string MSG_LIVE_TIMEOUT = "MSG_LIVE_TIMEOUT";
        public const string MSG_INVALID_ASSEMBLY_QUEUE = "MSG_INVALID_ASSEMBLY_QUEUE";
        /// <summary>
        /// Six WIN_ASM_ names; both WIN_ASM_TITLE and WIN_ASM_NEW_TITLE end in _TITLE, but only the
        /// first matches WIN_ASM_T.
        /// </summary>
        public const string WIN_ASM_TITLE = "WIN_ASM_TITLE";
        public const string WIN_ASM_NEW_TITLE = "WIN_ASM_NEW_TITLE";
        public const string WIN_ASM_GROUP = "WIN_ASM_GROUP";
        public const string WIN_ASM_DELETE = "WIN_ASM_DELETE";
        public const string WIN_ASM_ADD = "WIN_ASM_ADD";
        public const string WIN_ASM_APPLY = "WIN_ASM_APPLY";
        public const string MAIN_CB_WEB_TEXT = "MAIN_CB_WEB_TEXT";
        public const string MAIN_CB_WEB_CAPTION = "MAIN_CB_WEB_CAPTION";
        /// <summary>
        /// WIN_BOTTLES differs from WIN_BOTTLE, declared earlier, only by the final S.
        /// </summary>
        public const string WIN_BOTTLES = "WIN_BOTTLES";
        public const string WIN_CUVEE = "WIN_CUVEE";
        public const string MSG_FILE_LOCK = "MSG_FILE_LOCK";
        public const string HOME_LIVE_ACTION = "HOME_LIVE_ACTION";
        public const string WIN_GRIL_ALL = "WIN_GRIL_ALL";

        /// <summary>
        /// EXP_LIVESTATS is a prefix of EXP_LIVESTATS_DESC; CONF_LIVESTATS below holds the same
        /// word under CONF_.
        /// </summary>
        public const string MSG_LIVE_ALREADY_CONNECTED = "MSG_LIVE_ALREADY_CONNECTED";
        public const string EXP_LIVESTATS = "EXP_LIVESTATS";
        public const string EXP_LIVESTATS_DESC = "EXP_LIVESTATS_DESC";

        /// <summary>
        /// Five CHART_SECURE_ names. RED, ORANGE and GREEN here are upper case, while the TRACK_
        /// names write Red, Orange and Green, so the two sets of values never match each other.
        /// </summary>
        public const string CHART_SECURE_TITLE = "CHART_SECURE_TITLE";
        public const string CHART_SECURE_RED = "CHART_SECURE_RED";
        public const string CHART_SECURE_ORANGE = "CHART_SECURE_ORANGE";
        public const string CHART_SECURE_GREEN = "CHART_SECURE_GREEN";
        public const string CHART_SECURE_DISABLED = "CHART_SECURE_DISABLED";
        /// <summary>
        /// CHART_RACK_BOTTLES and CHART_RACK_WINES set the BOTTLES/WINES pairing that the
        /// CHART_LIST_ names repeat.
        /// </summary>
        public const string CHART_RACK_BOTTLES = "CHART_RACK_BOTTLES";
        public const string CHART_RACK_WINES = "CHART_RACK_WINES";
        public const string CONF_LIVESTATS = "CONF_LIVESTATS";

        /// <summary>
        /// Nine CHART_WINE_ names with mixed number styles: PSUM_1, BSUM_1 and NOTE_1 put an
        /// underscore before the digit, while IO1 and IO2 do not, so CHART_WINE_IO is a prefix of
        /// both.
        /// </summary>
        public const string CHART_WINE_PSSUMMARY = "CHART_WINE_PSSUMMARY";
        public const string CHART_WINE_PSUM_1 = "CHART_WINE_PSUM_1";
        public const string CHART_WINE_BSUMMARY = "CHART_WINE_BSUMMARY";
        public const string CHART_WINE_BSUM_1 = "CHART_WINE_BSUM_1";
        public const string CHART_WINE_NOTE = "CHART_WINE_NOTE";
        public const string CHART_WINE_NOTE_1 = "CHART_WINE_NOTE_1";
        public const string CHART_WINE_IO = "CHART_WINE_IO";
        public const string CHART_WINE_IO1 = "CHART_WINE_IO1";
        public const string CHART_WINE_IO2 = "CHART_WINE_IO2";
        /// <summary>
        /// CHART_RACK_SPACEUSED is a prefix of SPACEUSED1 and SPACEUSED2, whose digits follow it
        /// directly.
        /// </summary>
        public const string CHART_RACK_SPACEUSED = "CHART_RACK_SPACEUSED";
        public const string CHART_RACK_SPACEUSED1 = "CHART_RACK_SPACEUSED1";
        public const string CHART_RACK_SPACEUSED2 = "CHART_RACK_SPACEUSED2";
        /// <summary>
        /// CHART_LIST_NOTE is a prefix of CHART_LIST_NOTE1.
        /// </summary>
        public const string CHART_LIST_NOTE = "CHART_LIST_NOTE";
        public const string CHART_LIST_NOTE1 = "CHART_LIST_NOTE1";
        public const string MAIN_CB_STAT_CAPTION = "MAIN_CB_STAT_CAPTION";
        public const string MAIN_CB_STAT_TEXT = "MAIN_CB_STAT_TEXT";
        /// <summary>
        /// CHART_LIST_ BOTTLES/WINES pairs: COUNTRY and AREA here, APP, CAT, CLA and BTL further
        /// down, twelve names in all.
        /// </summary>
        public const string CHART_LIST_COUNTRY_BOTTLES = "CHART_LIST_COUNTRY_BOTTLES";
        public const string CHART_LIST_COUNTRY_WINES = "CHART_LIST_COUNTRY_WINES";
        public const string CHART_LIST_AREA_BOTTLES = "CHART_LIST_AREA_BOTTLES";
        public const string CHART_LIST_AREA_WINES = "CHART_LIST_AREA_WINES";

        /// <summary>
        /// Three WIN_LS_ names.
        /// </summary>
        public const string WIN_LS_TEXT = "WIN_LS_TEXT";
        public const string WIN_LS_AVAILABLE = "WIN_LS_AVAILABLE";
        public const string WIN_LS_DISP = "WIN_LS_DISP";
        public const string WIN_START_DONT_SHOW_ALERT = "WIN_START_DONT_SHOW_ALERT";
        /// <summary>
        /// MNU_RPT_ and MNU_STA_ each have a SYS/EXT pair; MNU_RPT_NONE below is a third MNU_RPT_.
        /// MNU_STAT_SHOW_PANE matches "MNU_STA" but not "MNU_STA_".
        /// </summary>
        public const string MNU_RPT_SYS = "MNU_RPT_SYS";
        public const string MNU_RPT_EXT = "MNU_RPT_EXT";
        public const string MNU_STA_SYS = "MNU_STA_SYS";
        public const string MNU_STA_EXT = "MNU_STA_EXT";
        public const string WIN_ADM_RACK_TIP_CAPTION = "WIN_ADM_RACK_TIP_CAPTION";

        public const string MNU_RPT_NONE = "MNU_RPT_NONE";

        /// <summary>
        /// Three PERIOD_ names: MONTH, QUARTER, YEAR.
        /// </summary>
        public const string PERIOD_MONTH = "PERIOD_MONTH";
        public const string PERIOD_QUARTER = "PERIOD_QUARTER";
        public const string PERIOD_YEAR = "PERIOD_YEAR";

        /// <summary>
        /// STAT_EXPORT and STAT_NO_DATA share STAT_, which also opens MNU_STAT_SHOW_PANE and
        /// MAIN_CB_STAT_ only mid-name.
        /// </summary>
        public const string STAT_EXPORT = "STAT_EXPORT";
        public const string STAT_NO_DATA = "STAT_NO_DATA";
        /// <summary>
        /// The last four CHART_LIST_ BOTTLES/WINES pairs, completing the six begun with COUNTRY and
        /// AREA.
        /// </summary>
        public const string CHART_LIST_APP_BOTTLES = "CHART_LIST_APP_BOTTLES";
        public const string CHART_LIST_APP_WINES = "CHART_LIST_APP_WINES";
        public const string CHART_LIST_CAT_BOTTLES = "CHART_LIST_CAT_BOTTLES";
        public const string CHART_LIST_CAT_WINES = "CHART_LIST_CAT_WINES";
        public const string CHART_LIST_CLA_BOTTLES = "CHART_LIST_CLA_BOTTLES";
        public const string CHART_LIST_CLA_WINES = "CHART_LIST_CLA_WINES";
        public const string CHART_LIST_BTL_BOTTLES = "CHART_LIST_BTL_BOTTLES";
        public const string CHART_LIST_BTL_WINES = "CHART_LIST_BTL_WINES";
        public const string MNU_STAT_SHOW_PANE = "MNU_STAT_SHOW_PANE";
        /// <summary>
        /// The third RK_CENTER_ name, apart from the two declared near RPT_PROGRESS_.
        /// </summary>
        public const string RK_CENTER_PRINT_WINES_GRID = "RK_CENTER_PRINT_WINES_GRID";
        /// <summary>
        /// The one identifier with lower-case letters and no underscore; its value matches exactly,
        /// so by ordinal comparison "LISTASSEMBLY" would not equal it.
        /// </summary>
        public const string ListAssembly = "ListAssembly";
        /// <summary>
        /// Last constant in the class; new names can go anywhere in it, as order changes no value.
        /// </summary>
        public const string MNU_UPDATE = "MNU_UPDATE";

    }
}
