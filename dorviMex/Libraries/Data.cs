/*
 * Supplies localized lookup tables and text summaries for header data. The fixed enum-to-text
 * dictionaries are rebuilt from Language strings on every access. The country and language tables
 * are read once from an SQLite file under Plugin.Folder and kept in static fields for the rest of
 * the process. GetCountryName and GetLanguageName lower-case a code before looking it up in those
 * cached tables, and CountryList is derived from CountryDic. The description methods combine these
 * tables with the fields of an address, contact or phase into labelled lines, each ending in CRLF.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Torrilix.Utilities.VCS.SCE;
using dorviMex.Languages;

using SQLiteConnection= Devart.Data.SQLite.SQLiteConnection;
using SQLiteCommand = Devart.Data.SQLite.SQLiteCommand;
using SQLiteDataReader = Devart.Data.SQLite.SQLiteDataReader;
using SQLiteConnectionStringBuilder = Devart.Data.SQLite.SQLiteConnectionStringBuilder;

namespace dorviMex.Libraries
{
    #region STATIC CLASS - DATA
    /// <summary>
    /// Static class Data provide all data that we will need to add to the Plugins - solution OBS 
    /// </summary>
    public static class Data
    {
        #region PRIVATE ATTRIBUTES
        /// <summary>
        /// Cache for CountryDic; it stays null until a load completes, so a load that throws is
        /// tried again on the next access.
        /// </summary>
        private static Dictionary<string, string> _CountryDic = null;
        /// <summary>
        /// Cache for LanguageDic, filled on first access and never cleared.
        /// </summary>
        private static Dictionary<string, string> _LanguageDic = null;
        /// <summary>
        /// Cache for CountryList, built once from CountryDic.
        /// </summary>
        private static KeyValueItem[] _CountryList = null; 
        #endregion

        /// <summary>
        /// Provides all the phase quantity units in a collection of type KeyValueItem
        /// </summary>
        public static KeyValueItem[] PhaseQuantityList
        {
            // Projects each PhaseQuantities pair into a KeyValueItem; a new array is made on every
            // read.
            get{ return (from c in PhaseQuantities select new KeyValueItem(c.Key, c.Value)).ToArray(); }
         
        }

        /// <summary>
        /// Provides all the phase quantity units in a Dictionary, containing the id and the description
        /// </summary>
        public static Dictionary<scePhaseQuantityUnit, string> PhaseQuantities
        {
            get
            {
                // A fresh dictionary is returned on each read, so callers can change their copy
                // without affecting other callers.
                return new Dictionary<scePhaseQuantityUnit, string>
                {
                    { scePhaseQuantityUnit.Workstations, Language.PhaseQuantity_Workstation },
                    { scePhaseQuantityUnit.Other, Language.PhaseQuantity_Other }
                };
            }
        }

        /// <summary>
        /// Provides all the address types in a Dictionary, containing the id and the description 
        /// </summary>
        public static Dictionary<sceAddressTypes, string> AddressTypes
        {
            get
            {
                // GetAddressDescription looks up Address.Type here, so a type outside these seven
                // keys throws KeyNotFoundException.
                return new Dictionary<sceAddressTypes, string>
                {
                    { sceAddressTypes.Carrier, Language.AddressType_Carrier },
                    { sceAddressTypes.Owner, Language.AddressType_Owner },
                    { sceAddressTypes.Payer, Language.AddressType_Payer },
                    { sceAddressTypes.Client, Language.AddressType_Client },
                    { sceAddressTypes.End_customer, Language.AddressType_EndCustomer },
                    { sceAddressTypes.Invoice_recipient, Language.AddressType_InvoiceRecipient },
                    { sceAddressTypes.Goods_recipient, Language.AddressType_GoodsRecipient }
                };
            }
        }

        /// <summary>
        /// Provides all the contact types in a Dictionary, containing the id and the description
        /// </summary>
        public static Dictionary<sceContactTypes, string> ContactTypes
        {
            get
            {
                // GetContactDescription looks up Contact.Type here, so only these three types can
                // be described.
                return new Dictionary<sceContactTypes, string>
                {
                    { sceContactTypes.Staffer_Sales, Language.ContactType_StafferSales },
                    { sceContactTypes.Staffer_Customer_Service, Language.ContactType_StafferCustomerService },
                    { sceContactTypes.Extra, Language.ContactType_Extra}
                };
            }
        }

        /// <summary>
        /// Provides all the address number types in a Dictionary, containing the scaAddressType and the description  
        /// </summary>
        public static Dictionary<sceAddressTypes, string> AddressNumbers
        {
            get
            {
                // Uses the same seven keys as AddressTypes, mapped to the AddressNumber_ texts
                // instead of the AddressType_ texts.
                return new Dictionary<sceAddressTypes, string>
                {
                    { sceAddressTypes.Carrier, Language.AddressNumber_Carrier },
                    { sceAddressTypes.Owner, Language.AddressNumber_Owner },
                    { sceAddressTypes.Payer, Language.AddressNumber_Payer },
                    { sceAddressTypes.Client, Language.AddressNumber_Client },
                    { sceAddressTypes.End_customer, Language.AddressNumber_EndCustomer },
                    { sceAddressTypes.Invoice_recipient, Language.AddressNumber_InvoiceRecipient },
                    { sceAddressTypes.Goods_recipient, Language.AddressNumber_GoodsRecipient }
                };
            }
        }

        /// <summary>
        /// Provides all the countries from the database  
        /// </summary>
        public static Dictionary<string, string> CountryDic
        {
            get
            {
                // Loaded only once, so a later change of the application locale does not refresh
                // the names.
                if (_CountryDic == null)
                {
                    SQLiteConnectionStringBuilder csb = new SQLiteConnectionStringBuilder();

                    // The path is plain concatenation, so Plugin.Folder must end with a path
                    // separator.
                    csb["Data Source"] = Plugin.Folder + "Data\\dbconfig.db3";
                    SQLiteConnection con = new SQLiteConnection(csb.ConnectionString);

                    con.Open();
                    // First pass reads names in the current locale language, bound through the
                    // :lang parameter.
                    SQLiteCommand cmd = new SQLiteCommand("SELECT Country, Localizedname FROM Countries WHERE DisplayLanguage=:lang ORDER BY LocalizedName ASC", con);
                    cmd.Parameters.AddWithValue("lang", Plugin.ApplicationSCE.Locale.Language);
                    SQLiteDataReader dr = cmd.ExecuteReader();

                    List<KeyValuePair<String, String>> lotOfCountries = new List<KeyValuePair<string, string>>();

                    while (dr.Read())
                    {
                        try {
                        // A row whose fields cannot be read is skipped instead of stopping the
                        // load.
                        lotOfCountries.Add(new KeyValuePair<string, string>(dr.GetString("Country"), dr.GetString("LocalizedName")));
                        } catch (Exception e)
                        {}
                    }

                    dr.Close();

                    // Second pass reruns the same command with English and adds only countries the
                    // first pass lacked; e.g. with locale de, a country that has no German row
                    // still appears under its English name.
                    cmd.Parameters["lang"].Value = "en";
                    dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        try
                        {
                            String c = dr.GetString("Country");
                            if (!lotOfCountries.Any(p => p.Key.Equals(c)))
                            {
                                lotOfCountries.Add(new KeyValuePair<string, string>(c, dr.GetString("LocalizedName")));
                            }
                        }
                        catch (Exception e)
                        {}
                    }

                    con.Close();

                    // English fallbacks were appended after the locale rows, so this culture-aware
                    // sort by name merges both passes into one order before the dictionary is
                    // built.
                    lotOfCountries.Sort(delegate(KeyValuePair<string, string> firstPair, KeyValuePair<string, string> nextPair)
                    {
                        return firstPair.Value.CompareTo(nextPair.Value);
                    });


                    _CountryDic = lotOfCountries.ToDictionary(k => k.Key, v => v.Value);

                }

                return _CountryDic;
            }
        }

        public static string GetCountryName(string ISOcode)
        {
            try
            {
                // Keys are stored in lower case, so e.g. DE is looked up as de.
                return CountryDic[ISOcode.ToLower()];
            }
            catch
            {
                // Any failure returns the input unchanged: an unknown code (e.g. ZZ gives ZZ), a
                // null code, or a database error during the first load.
                return ISOcode;
            }
        }

        /// <summary>
        /// Provides all the languages from the database  
        /// </summary>
        public static Dictionary<string, string> LanguageDic
        {
            get
            {
                // Unlike CountryDic, English is used only when the locale language has no rows at
                // all, not to fill single missing entries.
                if (_LanguageDic == null)
                {
                    SQLiteConnectionStringBuilder csb = new SQLiteConnectionStringBuilder();

                    csb["Data Source"] = Plugin.Folder + "Data\\dbconfig.db3";
                    SQLiteConnection con = new SQLiteConnection(csb.ConnectionString);

                    con.Open();
                    SQLiteCommand cmd = new SQLiteCommand("SELECT Language, Localizedname FROM Languages WHERE DisplayLanguage=:lang ORDER BY Localizedname ASC", con);
                    cmd.Parameters.AddWithValue("lang", Plugin.ApplicationSCE.Locale.Language);
                    SQLiteDataReader dr = cmd.ExecuteReader();

                    _LanguageDic = new Dictionary<string, string>();

                    // HasRows shows whether the locale query found anything; if not, the reader is
                    // closed before the command runs again with en.
                    if (!dr.HasRows)
                    {
                        dr.Close();
                        cmd.Parameters["lang"].Value = "en";
                        dr = cmd.ExecuteReader();
                    }
                    while (dr.Read())
                    {
                        try
                        {
                            // Add throws on a repeated language code and the catch skips that row,
                            // so the first row in name order wins.
                            _LanguageDic.Add(dr.GetString("Language"), dr.GetString("LocalizedName"));
                        }
                        catch (Exception e)
                        {
                        }
                    }

                    con.Close();
                }

                return _LanguageDic;
            }
        }

        public static string GetLanguageName(string ISOcode)
        {
            try
            {
                // Uses the same lower-casing and fallback as GetCountryName: an unknown or null
                // code, or a failed load, returns the input.
                return LanguageDic[ISOcode.ToLower()];
            }
            catch
            {
                return ISOcode;
            }
        }


        /// <summary>
        /// Provides all the countries in a collection of type KeyValueItem, containing the ISO - code and the description
        /// </summary>
        public static KeyValueItem[] CountryList
        {
            get{
                // Built on first read from the pairs of CountryDic, with the country code as key
                // and the name as value, then reused.
                if (_CountryList == null) _CountryList = (from c in CountryDic select new KeyValueItem(c.Key, c.Value)).ToArray();
                return _CountryList;
            }
        }
        


        /// <summary>
        /// The method put together all information of an address in an string seperated by row break
        /// </summary>
        /// <param name="Address">The header address object</param>
        public static string GetAddressDescription(sceAddress Address)
        {
            // Each present field adds one line of the form label: value ending in CRLF; empty or
            // null fields add none.
            string info = "";
            
            if (!string.IsNullOrEmpty(Address.AddressNumber)) info += Language.AddressNumber + ": " + Address.AddressNumber + "\r\n";
            // The type line is always written, and Address.Type must be a key of AddressTypes.
            info += Language.AddressType + ": " + Data.AddressTypes[Address.Type] + "\r\n";
            if (!string.IsNullOrEmpty(Address.Name1)) info += Language.AddressName1 + ": " + Address.Name1 + "\r\n";
            if (!string.IsNullOrEmpty(Address.Name2)) info += Language.AddressName2 + ": " + Address.Name2 + "\r\n";
            // Written if either part is set; e.g. Street Main with an empty StreetNo gives Main
            // followed by a space.
            if (!string.IsNullOrEmpty(Address.Street) || !string.IsNullOrEmpty(Address.StreetNo)) info += Language.AddressStreetAndNumber + ": " + Address.Street + " " + Address.StreetNo + "\r\n";
            if (!string.IsNullOrEmpty(Address.PostalCode) || !string.IsNullOrEmpty(Address.Location)) info += Language.AddressZipcodeCity + ": " + Address.PostalCode + " " + Address.Location + "\r\n";
            // The two parts are joined by a dash, so e.g. only POBox 12 gives " - 12" after the
            // label.
            if (!string.IsNullOrEmpty(Address.PostalCodePOBox) || !string.IsNullOrEmpty(Address.POBox)) info += Language.AddressZipcodeAndPOBox + ": " + Address.PostalCodePOBox + " - " + Address.POBox + "\r\n";
            // The code is used as stored, without the lower-casing done by GetCountryName, so it
            // must match a CountryDic key exactly.
            if (!string.IsNullOrEmpty(Address.CountryCode)) info += Language.AddressCountry + ": " + Data.CountryDic[Address.CountryCode] + "\r\n";
            
            // DateTime.MinValue, the default of an unset date, counts as absent; dates are printed
            // in the current culture's default string form.
            if (Address.CreatedOn > DateTime.MinValue) info += Language.CreatedOn + ": " + Address.CreatedOn + "\r\n";
            if (Address.ModifiedOn > DateTime.MinValue) info += Language.ModifiedOn + ": " + Address.ModifiedOn + "\r\n";
            
            return info;
        }

        /// <summary>
        /// The method put together all information of a contact in an string seperated by row break
        /// </summary>
        /// <param name="Contact">The header contact object</param>
        public static string GetContactDescription(sceContact Contact)
        {
            string info = "";
            
            // The type line always comes first, and Contact.Type must be one of the three
            // ContactTypes keys.
            info += Language.ContactType + ": " + Data.ContactTypes[Contact.Type] + "\r\n";
            if (!string.IsNullOrEmpty(Contact.Title)) info += Language.ContactTitle + ": " + Contact.Title + "\r\n";
            if (!string.IsNullOrEmpty(Contact.Firstname)) info += Language.ContactFirstname + ": " + Contact.Firstname + "\r\n";
            if (!string.IsNullOrEmpty(Contact.Lastname)) info += Language.ContactLastname + ": " + Contact.Lastname + "\r\n";
            // Each communication with a value adds one line, in the order of the Communications
            // collection.
            foreach (sceCommunication com in Contact.Communications)
            {
                if (!string.IsNullOrEmpty(com.Value))
                {
                    // Only phone, e-mail, fax and mobile are printed; any other type adds no line.
                    switch (com.Type)
                    {
                        case sceComTypes.Phone:
                            info += Language.ContactTel + ": " + com.Value + "\r\n";
                            break;
                        case sceComTypes.EMail:
                            info += Language.ContactEmail + ": " + com.Value + "\r\n";
                            break;
                        case sceComTypes.Fax:
                            info += Language.ContactFax + ": " + com.Value + "\r\n";
                            break;
                        case sceComTypes.Mobile:
                            info += Language.ContactMobile + ": " + com.Value + "\r\n";
                            break;
                    }
                }
            }
            
            return info;
        }

        /// <summary>
        /// The method put together all information of a phase in an string seperated by row break
        /// </summary>
        /// <param name="Phase">The header phase object</param>
        public static string GetPhaseDescription(scePhase Phase)
        {
            string info = "";

            // The name and quantity lines are always written; the other four lines appear only
            // when their value is not null.
            info += Language.PhasesColName + ": " + Phase.Name + "\r\n";
            if (Phase.From != null) info += Language.PhasesColFrom + ": " + Phase.From + "\r\n";
            if (Phase.To != null) info += Language.PhasesColTo + ": " + Phase.To + "\r\n";
            // The unit text comes from PhaseQuantities, so QuantityUnit must be Workstations or
            // Other; e.g. quantity 5 in Workstations gives 5, a space and the workstation text.
            info += Language.PhasesColQuantity + ": " + Phase.Quantity + " " + Data.PhaseQuantities[Phase.QuantityUnit] + "\r\n";
            if (Phase.Delivery != null) info += Language.PhasesColDeliveryDate + ": " + Phase.Delivery + "\r\n";
            if (Phase.Loading != null) info += Language.PhasesColLoadingDate + ": " + Phase.Loading + "\r\n";

            return info;
        }
    }
    #endregion
}
