/*
 * Translates a country name written in English or French into a member of the countrycode enum.
 * The constructor fills one Hashtable through Build, using upper-case names as keys and
 * three-letter code strings as values, so the table is ready before GetIsoCode is called.
 * GetIsoCode upper-cases the name and looks it up. It converts the code string to an enum member
 * only when countrycode defines a member with exactly that name; every other outcome returns the
 * caller's default. Clear empties the table and is called by the finalizer; after that, every
 * lookup on the instance returns the default, because only the constructor calls Build.
 */
using System;
using System.Collections;
using MibeTo.Framework.VinoXml;

namespace MibeTo.Framework.Core
{
    /// <summary>
    /// Utility to return Iso code from country country name
    /// </summary>
    class IsoCode
    {
        /// <summary>
        /// Hashtable of country names and abbreviations
        /// </summary>
        Hashtable isoCode = new Hashtable();

		/// <summary>
		/// ISO 3166 outlined country codes
		/// </summary>
        public IsoCode()
            : base()
        {
            // Build runs once per instance here and is the only place entries are added.
            // Hashtable.Add throws ArgumentException for a key already present, so a name repeated
            // anywhere in Build would make this constructor throw.
            Build();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~IsoCode()
        {
            // Runs when the garbage collector finalizes the instance, on its finalizer thread, and
            // only empties the table through Clear.
            Clear();
        }

        /// <summary>
        /// Public accessor to get an ISO code from the
        /// country name
        /// </summary>
        /// <param name="country">Country name</param>
        /// <param name="defaultValue">Default value to return</param>
        /// <returns>3 place ISO code</returns>
        public countrycode GetIsoCode(string country, countrycode defaultValue)
        {
            // Starting from the default means that every path that finds no usable code returns
            // what the caller passed in: a miss, a value that is not an enum name, or a swallowed
            // exception.
            countrycode retCode = defaultValue;

            // Stays null unless the upper-cased name is a key, so the conversion step below runs
            // only on a hit.
            string code = null;

            // Keys are stored in upper case and Hashtable compares strings exactly, so
            // upper-casing the input is what makes the match case-insensitive. There is no
            // trimming or other normalising: 'germany' finds 'GERMANY', but 'Germany ' with a
            // trailing space misses. A null country throws NullReferenceException here, outside
            // the try block, so it reaches the caller.
            if (isoCode.ContainsKey(country.ToUpper()))
            {
                //find the key
                code = isoCode[country.ToUpper()].ToString();
            }

            // Values are the three-letter strings added in Build, so ToString above yields that
            // string unchanged; for example, both 'allemagne' and 'Germany' arrive here as 'DEU'.
            if (code != null)
            {
                // convert to countrycode
                try
                {
                    // IsDefined with a string compares member names case-sensitively, so only a
                    // code that exactly names a countrycode member is converted; any other code
                    // leaves retCode at the default instead of reaching Enum.Parse.
                    if (Enum.IsDefined(typeof(countrycode), code))
                    {
                        // IsDefined has already matched the name exactly, so the ignoreCase flag
                        // changes nothing here. Any exception from either call is swallowed by the
                        // empty catch and leaves the default in place.
                        retCode = (countrycode)Enum.Parse(typeof(countrycode), code, true);
                    }                
                }
                catch
                {
                }
            }

            // Traced: GetIsoCode("Japan", d) upper-cases to JAPAN, finds JPN and returns
            // countrycode.JPN when that member exists; GetIsoCode("Atlantis", d) finds no key and
            // returns d.
            return retCode;
        }

        /// <summary>
        /// Clear out the hashtable
        /// </summary>
        internal void Clear()
        {
            // Removes every entry. Build is private and called only from the constructor, so the
            // table is not refilled, and later GetIsoCode calls on this instance return their
            // default.
            isoCode.Clear();
        }

        /// <summary>
        /// Build the hashtable
        /// </summary>
        private void Build()
        {
                #region hash for ENGLISH

            #region 3 place iso code definitions

            // English names. Keys must be upper case because GetIsoCode upper-cases its input, so
            // a lower-case key here could never be matched. Several keys carry qualifiers, commas
            // or parentheses, and a lookup has to reproduce them exactly.
            isoCode.Add("AFGHANISTAN", "AFG");
            isoCode.Add("ALBANIA", "ALB");
            isoCode.Add("ALGERIA", "DZA");
            isoCode.Add("AMERICAN SAMOA", "ASM");
            isoCode.Add("ANDORRA", "AND");
            isoCode.Add("ANGOLA", "AGO");
            isoCode.Add("ANGUILLA", "AIA");
            isoCode.Add("ANTARCTICA", "ATA");
            isoCode.Add("ANTIGUA AND BARBUDA", "ATG");
            isoCode.Add("ARGENTINA", "ARG");
            isoCode.Add("ARMENIA", "ARM");
            isoCode.Add("ARUBA", "ABW");
            isoCode.Add("AUSTRALIA", "AUS");
            isoCode.Add("AUSTRIA", "AUT");
            isoCode.Add("AZERBAIJAN", "AZE");
            isoCode.Add("BAHAMAS", "BHS");
            isoCode.Add("BAHRAIN", "BHR");
            isoCode.Add("BANGLADESH", "BGD");
            isoCode.Add("BARBADOS", "BRB");
            isoCode.Add("BELARUS", "BLR");
            isoCode.Add("BELGIUM", "BEL");
            isoCode.Add("BELIZE", "BLZ");
            isoCode.Add("BENIN", "BEN");
            isoCode.Add("BERMUDA", "BMU");
            isoCode.Add("BHUTAN", "BTN");
            isoCode.Add("BOLIVIA", "BOL");
            isoCode.Add("BOSNIA AND HERZEGOVINA", "BIH");
            isoCode.Add("BOTSWANA", "BWA");
            isoCode.Add("BOUVET ISLAND", "BVT");
            isoCode.Add("BRAZIL", "BRA");
            isoCode.Add("BRITISH INDIAN OCEAN TERRITORY", "IOT");
            isoCode.Add("BRUNEI DARUSSALAM", "BRN");
            isoCode.Add("BULGARIA", "BGR");
            isoCode.Add("BURKINA FASO", "BFA");
            isoCode.Add("BURUNDI", "BDI");
            isoCode.Add("CAMBODIA", "KHM");
            isoCode.Add("CAMEROON", "CMR");
            isoCode.Add("CANADA", "CAN");
            isoCode.Add("CAPE VERDE", "CPV");
            isoCode.Add("CAYMAN ISLANDS", "CYM");
            isoCode.Add("CENTRAL AFRICAN REPUBLIC", "CAF");
            isoCode.Add("CHAD", "TCD");
            isoCode.Add("CHILE", "CHL");
            isoCode.Add("CHINA", "CHN");
            isoCode.Add("CHRISTMAS ISLAND", "CXR");
            // The parentheses are part of the key: 'Cocos (Keeling) Islands' matches, but 'Cocos
            // Islands' does not.
            isoCode.Add("COCOS (KEELING) ISLANDS", "CCK");
            isoCode.Add("COLOMBIA", "COL");
            isoCode.Add("COMOROS", "COM");
            isoCode.Add("CONGO", "COG");
            isoCode.Add("COOK ISLANDS", "COK");
            isoCode.Add("COSTA RICA", "CRI");
            isoCode.Add("COTE D'IVOIRE", "CIV");
            // Croatia is found only by the full string including its parenthetical; plain
            // 'Croatia' returns the default.
            isoCode.Add("CROATIA (LOCAL NAME: HRVATSKA)", "HRV");
            isoCode.Add("CUBA", "CUB");
            isoCode.Add("CYPRUS", "CYP");
            isoCode.Add("CZECH REPUBLIC", "CZE");
            isoCode.Add("DENMARK", "DNK");
            isoCode.Add("DJIBOUTI", "DJI");
            isoCode.Add("DOMINICA", "DMA");
            isoCode.Add("DOMINICAN REPUBLIC", "DOM");
            isoCode.Add("EAST TIMOR", "TLS");
            isoCode.Add("ECUADOR", "ECU");
            isoCode.Add("EGYPT", "EGY");
            isoCode.Add("EL SALVADOR", "SLV");
            isoCode.Add("EQUATORIAL GUINEA", "GNQ");
            isoCode.Add("ERITREA", "ERI");
            isoCode.Add("ESTONIA", "EST");
            isoCode.Add("ETHIOPIA", "ETH");
            isoCode.Add("FALKLAND ISLANDS (MALVINAS)", "FLK");
            isoCode.Add("FAROE ISLANDS", "FRO");
            isoCode.Add("FIJI", "FJI");
            isoCode.Add("FINLAND", "FIN");
            isoCode.Add("FRANCE", "FRA");
            // FRANCE, METROPOLITAN is a separate key with its own code, distinct from FRANCE; the
            // caller's exact string decides which one is returned.
            isoCode.Add("FRANCE, METROPOLITAN", "FXX");
            isoCode.Add("FRENCH GUIANA", "GUF");
            isoCode.Add("FRENCH POLYNESIA", "PYF");
            isoCode.Add("FRENCH SOUTHERN TERRITORIES", "ATF");
            isoCode.Add("GABON", "GAB");
            isoCode.Add("GAMBIA", "GMB");
            isoCode.Add("GEORGIA", "GEO");
            isoCode.Add("GERMANY", "DEU");
            isoCode.Add("GHANA", "GHA");
            isoCode.Add("GIBRALTAR", "GIB");
            isoCode.Add("GREECE", "GRC");
            isoCode.Add("GREENLAND", "GRL");
            isoCode.Add("GRENADA", "GRD");
            isoCode.Add("GUADELOUPE", "GLP");
            isoCode.Add("GUAM", "GUM");
            isoCode.Add("GUATEMALA", "GTM");
            isoCode.Add("GUINEA", "GIN");
            isoCode.Add("GUINEA-BISSAU", "GNB");
            isoCode.Add("GUYANA", "GUY");
            isoCode.Add("HAITI", "HTI");
            isoCode.Add("HEARD ISLAND & MCDONALD ISLANDS", "HMD");
            isoCode.Add("HONDURAS", "HND");
            isoCode.Add("HONG KONG", "HKG");
            isoCode.Add("HUNGARY", "HUN");
            isoCode.Add("ICELAND", "ISL");
            isoCode.Add("INDIA", "IND");
            isoCode.Add("INDONESIA", "IDN");
            // Comma-qualified names keep the inverted word order of the key, so 'Islamic Republic
            // of Iran' misses.
            isoCode.Add("IRAN, ISLAMIC REPUBLIC OF", "IRN");
            isoCode.Add("IRAQ", "IRQ");
            isoCode.Add("IRELAND", "IRL");
            isoCode.Add("ISRAEL", "ISR");
            isoCode.Add("ITALY", "ITA");
            isoCode.Add("JAMAICA", "JAM");
            isoCode.Add("JAPAN", "JPN");
            isoCode.Add("JORDAN", "JOR");
            isoCode.Add("KAZAKHSTAN", "KAZ");
            isoCode.Add("KENYA", "KEN");
            isoCode.Add("KIRIBATI", "KIR");
            // The two Korea entries differ only in their qualifier, so 'Korea' alone matches
            // neither and returns the default.
            isoCode.Add("KOREA, DEMOCRATIC PEOPLE'S REPUBLIC OF", "PRK");
            isoCode.Add("KOREA, REPUBLIC OF", "KOR");
            isoCode.Add("KUWAIT", "KWT");
            isoCode.Add("KYRGYZSTAN", "KGZ");
            isoCode.Add("LAO PEOPLE'S DEMOCRATIC REPUBLIC", "LAO");
            isoCode.Add("LATVIA", "LVA");
            isoCode.Add("LEBANON", "LBN");
            isoCode.Add("LESOTHO", "LSO");
            isoCode.Add("LIBERIA", "LBR");
            isoCode.Add("LIBYAN ARAB JAMAHIRIYA", "LBY");
            isoCode.Add("LIECHTENSTEIN", "LIE");
            isoCode.Add("LITHUANIA", "LTU");
            isoCode.Add("LUXEMBOURG", "LUX");
            isoCode.Add("MACAU", "MAC");
            isoCode.Add("MACEDONIA, THE FORMER YUGOSLAV REPUBLIC OF", "MKD");
            isoCode.Add("MADAGASCAR", "MDG");
            isoCode.Add("MALAWI", "MWI");
            isoCode.Add("MALAYSIA", "MYS");
            isoCode.Add("MALDIVES", "MDV");
            isoCode.Add("MALI", "MLI");
            isoCode.Add("MALTA", "MLT");
            isoCode.Add("MARSHALL ISLANDS", "MHL");
            isoCode.Add("MARTINIQUE", "MTQ");
            isoCode.Add("MAURITANIA", "MRT");
            isoCode.Add("MAURITIUS", "MUS");
            isoCode.Add("MAYOTTE", "MYT");
            isoCode.Add("MEXICO", "MEX");
            isoCode.Add("MICRONESIA, FEDERATED STATES OF", "FSM");
            isoCode.Add("MOLDOVA, REPUBLIC OF", "MDA");
            isoCode.Add("MONACO", "MCO");
            isoCode.Add("MONGOLIA", "MNG");
            isoCode.Add("MONTSERRAT", "MSR");
            isoCode.Add("MOROCCO", "MAR");
            isoCode.Add("MOZAMBIQUE", "MOZ");
            isoCode.Add("MYANMAR", "MMR");
            isoCode.Add("NAMIBIA", "NAM");
            isoCode.Add("NAURU", "NRU");
            isoCode.Add("NEPAL", "NPL");
            isoCode.Add("NETHERLANDS", "NLD");
            isoCode.Add("NETHERLANDS ANTILLES", "ANT");
            isoCode.Add("NEW CALEDONIA", "NCL");
            isoCode.Add("NEW ZEALAND", "NZL");
            isoCode.Add("NICARAGUA", "NIC");
            isoCode.Add("NIGER", "NER");
            isoCode.Add("NIGERIA", "NGA");
            isoCode.Add("NIUE", "NIU");
            isoCode.Add("NORFOLK ISLAND", "NFK");
            isoCode.Add("NORTHERN MARIANA ISLANDS", "MNP");
            isoCode.Add("NORWAY", "NOR");
            isoCode.Add("OMAN", "OMN");
            isoCode.Add("PAKISTAN", "PAK");
            isoCode.Add("PALAU", "PLW");
            isoCode.Add("PANAMA", "PAN");
            isoCode.Add("PAPUA NEW GUINEA", "PNG");
            isoCode.Add("PARAGUAY", "PRY");
            isoCode.Add("PERU", "PER");
            isoCode.Add("PHILIPPINES", "PHL");
            isoCode.Add("PITCAIRN", "PCN");
            isoCode.Add("POLAND", "POL");
            isoCode.Add("PORTUGAL", "PRT");
            isoCode.Add("PUERTO RICO", "PRI");
            isoCode.Add("QATAR", "QAT");
            isoCode.Add("REUNION", "REU");
            isoCode.Add("ROMANIA", "ROU");
            isoCode.Add("RUSSIAN FEDERATION", "RUS");
            isoCode.Add("RWANDA", "RWA");
            isoCode.Add("SAINT KITTS AND NEVIS", "KNA");
            isoCode.Add("SAINT LUCIA", "LCA");
            isoCode.Add("SAINT VINCENT AND THE GRENADINES", "VCT");
            isoCode.Add("SAMOA", "WSM");
            isoCode.Add("SAN MARINO", "SMR");
            isoCode.Add("SAO TOME AND PRINCIPE", "STP");
            isoCode.Add("SAUDI ARABIA", "SAU");
            isoCode.Add("SENEGAL", "SEN");
            isoCode.Add("SEYCHELLES", "SYC");
            isoCode.Add("SIERRA LEONE", "SLE");
            isoCode.Add("SINGAPORE", "SGP");
            isoCode.Add("SLOVAKIA (SLOVAK REPUBLIC)", "SVK");
            isoCode.Add("SLOVENIA", "SVN");
            isoCode.Add("SOLOMON ISLANDS", "SLB");
            isoCode.Add("SOMALIA", "SOM");
            isoCode.Add("SOUTH AFRICA", "ZAF");
            isoCode.Add("SPAIN", "ESP");
            isoCode.Add("SRI LANKA", "LKA");
            isoCode.Add("SAINT HELENA", "SHN");
            isoCode.Add("SAINT PIERRE AND MIQUELON", "SPM");
            isoCode.Add("SUDAN", "SDN");
            isoCode.Add("SURINAME", "SUR");
            isoCode.Add("SVALBARD AND JAN MAYEN ISLANDS", "SJM");
            isoCode.Add("SWAZILAND", "SWZ");
            isoCode.Add("SWEDEN", "SWE");
            isoCode.Add("SWITZERLAND", "CHE");
            isoCode.Add("SYRIAN ARAB REPUBLIC", "SYR");
            isoCode.Add("TAIWAN, PROVINCE OF CHINA", "TWN");
            isoCode.Add("TAJIKISTAN", "TJK");
            isoCode.Add("TANZANIA, UNITED REPUBLIC OF", "TZA");
            isoCode.Add("THAILAND", "THA");
            isoCode.Add("TOGO", "TGO");
            isoCode.Add("TOKELAU", "TKL");
            isoCode.Add("TONGA", "TON");
            isoCode.Add("TRINIDAD AND TOBAGO", "TTO");
            isoCode.Add("TUNISIA", "TUN");
            isoCode.Add("TURKEY", "TUR");
            isoCode.Add("TURKMENISTAN", "TKM");
            isoCode.Add("TURKS AND CAICOS ISLANDS", "TCA");
            isoCode.Add("TUVALU", "TUV");
            isoCode.Add("UGANDA", "UGA");
            isoCode.Add("UKRAINE", "UKR");
            isoCode.Add("UNITED ARAB EMIRATES", "ARE");
            isoCode.Add("UNITED KINGDOM", "GBR");
            // Only the exact name 'UNITED STATES' is a key; short forms such as 'USA' or 'United
            // States of America' are not in the table.
            isoCode.Add("UNITED STATES", "USA");
            isoCode.Add("UNITED STATES MINOR OUTLYING ISLANDS", "UMI");
            isoCode.Add("URUGUAY", "URY");
            isoCode.Add("UZBEKISTAN", "UZB");
            isoCode.Add("VANUATU", "VUT");
            // The parenthetical is required here as well; 'Vatican City State' alone misses.
            isoCode.Add("VATICAN CITY STATE (HOLY SEE)", "VAT");
            isoCode.Add("VENEZUELA", "VEN");
            isoCode.Add("VIET NAM", "VNM");
            isoCode.Add("VIRGIN ISLANDS (BRITISH)", "VGB");
            isoCode.Add("VIRGIN ISLANDS (U.S.)", "VIR");
            isoCode.Add("WALLIS AND FUTUNA ISLANDS", "WLF");
            isoCode.Add("WESTERN SAHARA", "ESH");
            isoCode.Add("YEMEN", "YEM");
            isoCode.Add("YUGOSLAVIA", "YUG");
            isoCode.Add("ZAIRE", "ZAR");
            isoCode.Add("ZAMBIA", "ZMB");
            isoCode.Add("ZIMBABWE", "ZWE");
            #endregion

                #endregion

            #region hash for FRENCH

            #region 3 place iso code definitions

            // French names share the same table, so one lookup serves both languages and several
            // keys map to one code; for example, ALBANIA and ALBANIE both map to ALB. Names
            // spelled the same in both languages, such as CANADA or CUBA, appear only once above,
            // because a second Add of the same key throws ArgumentException and would fail the
            // constructor.
            isoCode.Add("ALBANIE", "ALB");
            isoCode.Add("ANDORRE", "AND");
            isoCode.Add("ANTILLES NEERLANDAISES", "ANT");
            isoCode.Add("EMIRATS ARABES UNIS", "ARE");
            isoCode.Add("ARGENTINE", "ARG");
            isoCode.Add("ARMENIE", "ARM");
            isoCode.Add("SAMOA AMERICAINES", "ASM");
            isoCode.Add("ANTARCTIQUE", "ATA");
            // Accented letters are part of the key. ToUpper keeps the cedilla, so 'terres
            // australes françaises' matches, but 'francaises' without it does not.
            isoCode.Add("TERRES AUSTRALES FRANÇAISES", "ATF");
            isoCode.Add("ANTIGUA ET BARBUDA", "ATG");
            isoCode.Add("AUSTRALIE", "AUS");
            isoCode.Add("AUTRICHE", "AUT");
            isoCode.Add("AZERBAIDJAN", "AZE");
            isoCode.Add("BELGIQUE", "BEL");
            isoCode.Add("BULGARIE", "BGR");
            isoCode.Add("BAHREIN", "BHR");
            isoCode.Add("BOSNIE HERZEGOVINE", "BIH");
            isoCode.Add("BERMUDES", "BMU");
            isoCode.Add("BOLIVIE", "BOL");
            isoCode.Add("BRESIL", "BRA");
            isoCode.Add("BARBADE", "BRB");
            isoCode.Add("BHOUTAN", "BTN");
            // French entries often put the generic word after a comma, as in 'BOUVET, ILE'; a
            // caller must pass that order, not 'ILE BOUVET'.
            isoCode.Add("BOUVET, ILE", "BVT");
            isoCode.Add("CENTRAFRICAINE, REPUBLIQUE", "CAF");
            isoCode.Add("COCOS (KEELING), ILES", "CCK");
            isoCode.Add("SUISSE", "CHE");
            isoCode.Add("CHILI", "CHL");
            isoCode.Add("CHINE", "CHN");
            // This accented French key sits beside the unaccented English COTE D'IVOIRE, so both
            // spellings resolve to CIV.
            isoCode.Add("CÔTE D'IVOIRE", "CIV");
            isoCode.Add("CAMEROUN", "CMR");
            isoCode.Add("COOK, ILES", "COK");
            isoCode.Add("COLOMBIE", "COL");
            isoCode.Add("COMORES", "COM");
            isoCode.Add("CAP-VERT", "CPV");
            isoCode.Add("CHRISTMAS, ILES", "CXR");
            isoCode.Add("CAIMANES, ILES", "CYM");
            isoCode.Add("CHYPRE", "CYP");
            isoCode.Add("TCHEQUE, REPUBLIQUE", "CZE");
            isoCode.Add("ALLEMAGNE", "DEU");
            isoCode.Add("DOMINIQUE", "DMA");
            isoCode.Add("DANEMARK", "DNK");
            isoCode.Add("DOMINICAINE, REPUBLIQUE", "DOM");
            isoCode.Add("ALGERIE", "DZA");
            isoCode.Add("EQUATEUR", "ECU");
            isoCode.Add("EGYPTE", "EGY");
            isoCode.Add("ERYTHREE", "ERI");
            isoCode.Add("SAHARA OCCIDENTAL", "ESH");
            isoCode.Add("ESPAGNE", "ESP");
            isoCode.Add("ESTONIE", "EST");
            isoCode.Add("ETHIOPIE", "ETH");
            isoCode.Add("FINLANDE", "FIN");
            isoCode.Add("FIDJI", "FJI");
            isoCode.Add("FALKLAND, ILES (MALVINAS)", "FLK");
            isoCode.Add("FEROE, ILES", "FRO");
            isoCode.Add("MICRONESIE, ETATS FEDERES DE", "FSM");
            isoCode.Add("ROYAUME-UNI", "GBR");
            isoCode.Add("GEORGIE", "GEO");
            isoCode.Add("GUINEE", "GIN");
            isoCode.Add("GAMBIE", "GMB");
            isoCode.Add("GUINEE-BISSAU", "GNB");
            isoCode.Add("GUINEE EQUATORIALE", "GNQ");
            isoCode.Add("GRECE", "GRC");
            isoCode.Add("GRENADE", "GRD");
            isoCode.Add("GROENLAND", "GRL");
            isoCode.Add("GUYANE FRANÇAISE", "GUF");
            // This is the hyphenated form; the English block holds the spaced 'HONG KONG', so both
            // spellings reach HKG.
            isoCode.Add("HONG-KONG", "HKG");
            isoCode.Add("HEARD, ILE ET MCDONALD, ILES", "HMD");
            isoCode.Add("CROATIE (NOM LOCAL: HRVATSKA)", "HRV");
            isoCode.Add("HONGRIE", "HUN");
            isoCode.Add("INDONESIE", "IDN");
            isoCode.Add("INDE", "IND");
            isoCode.Add("OCEAN INDIEN, TERRITOIRE BRITANNIQUE DE L'", "IOT");
            isoCode.Add("IRLANDE", "IRL");
            isoCode.Add("IRAN, REPUBLIQUE ISLAMIQUE D'", "IRN");
            isoCode.Add("ISLANDE", "ISL");
            // ISRAEL is already in the English block, so both the spelling with the diaeresis and
            // the plain spelling resolve to ISR.
            isoCode.Add("ISRAËL", "ISR");
            isoCode.Add("ITALIE", "ITA");
            isoCode.Add("JAMAIQUE", "JAM");
            isoCode.Add("JORDANIE", "JOR");
            isoCode.Add("JAPON", "JPN");
            isoCode.Add("KIRGHIZISTAN", "KGZ");
            isoCode.Add("CAMBODGE", "KHM");
            isoCode.Add("COREE, REPUBLIQUE DE", "KOR");
            isoCode.Add("KOWEIT", "KWT");
            isoCode.Add("LAO, REPUBLIQUE DEMOCRATIQUE POPULAIRE", "LAO");
            isoCode.Add("LIBAN", "LBN");
            isoCode.Add("LIBYENNE, JAMAHIRIYA ARABE", "LBY");
            isoCode.Add("LITUANIE", "LTU");
            isoCode.Add("LETTONIE", "LVA");
            isoCode.Add("MACAO", "MAC");
            isoCode.Add("MAROC", "MAR");
            isoCode.Add("MOLDOVA, REPUBLIQUE DE", "MDA");
            isoCode.Add("MEXIQUE", "MEX");
            isoCode.Add("MARSHALL, ILES", "MHL");
            isoCode.Add("MACEDOINE, L'EX-REPUBLIQUE YOUGOSLAVE DE", "MKD");
            isoCode.Add("MALTE", "MLT");
            isoCode.Add("MONGOLIE", "MNG");
            isoCode.Add("MARIANNES DU NORD, ILES", "MNP");
            isoCode.Add("MAURITANIE", "MRT");
            isoCode.Add("MAURICE", "MUS");
            isoCode.Add("MALAISIE", "MYS");
            isoCode.Add("NAMIBIE", "NAM");
            isoCode.Add("NOUVELLE-CALEDONIE", "NCL");
            isoCode.Add("NORFOLK, ILE", "NFK");
            isoCode.Add("PAYS-BAS", "NLD");
            isoCode.Add("NORVEGE", "NOR");
            isoCode.Add("NOUVELLE-ZELANDE", "NZL");
            isoCode.Add("PEROU", "PER");
            isoCode.Add("PALAOS", "PLW");
            isoCode.Add("PAPOUASIE-NOUVELLE-GUINEE", "PNG");
            isoCode.Add("POLOGNE", "POL");
            isoCode.Add("PORTO RICO", "PRI");
            isoCode.Add("COREE, REPUBLIQUE POPULAIRE DEMOCRATIQUE DE", "PRK");
            isoCode.Add("POLYNESIE FRANÇAISE", "PYF");
            isoCode.Add("ROUMANIE", "ROM");
            isoCode.Add("RUSSIE, FEDERATION DE", "RUS");
            isoCode.Add("ARABIE SAOUDITE", "SAU");
            isoCode.Add("SOUDAN", "SDN");
            isoCode.Add("SINGAPOUR", "SGP");
            // No English-name key in the table maps to SGS, so only this French name leads to that
            // code.
            isoCode.Add("GEORGIE DU SUD ET LES ILES SANDWICH DU SUD", "SGS");
            isoCode.Add("SAINTE-HELENE", "SHN");
            isoCode.Add("SVALBARD ET ILE JAN MAYEN", "SJM");
            isoCode.Add("SALOMON, ILES", "SLB");
            isoCode.Add("SAINT-MARIN", "SMR");
            isoCode.Add("SOMALIE", "SOM");
            isoCode.Add("SAINT-PIERRE-ET-MIQUELON", "SPM");
            isoCode.Add("SAO TOME-ET-PRINCIPE", "STP");
            isoCode.Add("SLOVAQUIE", "SVK");
            isoCode.Add("SLOVENIE", "SVN");
            isoCode.Add("SUEDE", "SWE");
            isoCode.Add("SYRIENNE, REPUBLIQUE ARABE", "SYR");
            isoCode.Add("TURKS ET CAIQUES, ILES", "TCA");
            isoCode.Add("TCHAD", "TCD");
            isoCode.Add("THAILANDE", "THA");
            isoCode.Add("TADJIKISTAN", "TJK");
            isoCode.Add("TIMOR-LESTE", "TMP");
            isoCode.Add("TRINITE-ET-TOBAGO", "TTO");
            isoCode.Add("TUNISIE", "TUN");
            isoCode.Add("TURQUIE", "TUR");
            isoCode.Add("TAIWAN, PROVINCE DE CHINE", "TWN");
            isoCode.Add("TANZANIE, REPUBLIQUE-UNIE DE", "TZA");
            isoCode.Add("OUGANDA", "UGA");
            isoCode.Add("ILES MINEURES ELOIGNEES DES ETATS-UNIS", "UMI");
            // ETATS-UNIS needs its hyphen; 'ETATS UNIS' with a space misses.
            isoCode.Add("ETATS-UNIS", "USA");
            isoCode.Add("OUZBEKISTAN", "UZB");
            isoCode.Add("SAINT-SIEGE (ETAT DE LA CITE DU VATICAN)", "VAT");
            isoCode.Add("SAINT VINCENT ET LES GRENADINES", "VCT");
            isoCode.Add("ILES VIERGES BRITANNIQUES", "VGB");
            isoCode.Add("ILES VIERGES DES ETATS-UNIS", "VIR");
            isoCode.Add("WALLIS ET FUTUNA", "WLF");
            isoCode.Add("YOUGOSLAVIE", "YUG");
            // The French block ends here. A name that appears in neither block, in any language,
            // returns the caller's default.
            isoCode.Add("AFRIQUE DU SUD", "ZAF");
            #endregion

            #endregion

        }
    }
}
