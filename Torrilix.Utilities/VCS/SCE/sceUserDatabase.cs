using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;
using Mono.Data.Sqlite;

namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// The user's local address database: saved addresses with their contacts and the vendor
    /// preselection (which header address type goes to which vendor). It is the SQLite file
    /// Torrilix/SCE/UserDatabase.db3 in the application-data folder, created with its tables on
    /// first use. The constructor connects; every user calls Disconnect afterwards.
    /// </summary>
    /// <remarks>
    /// An address is stored as its DataContract XML (a copy without server identity) beside the
    /// columns it is looked up or listed by; DatabaseID is the row id.
    /// </remarks>
    public class sceUserDatabase
    {
        private const string CreateTables =
            "CREATE TABLE IF NOT EXISTS Addresses (" +
            "DatabaseID INTEGER PRIMARY KEY, Number TEXT NOT NULL, Type INTEGER NOT NULL, IsDefault INTEGER NOT NULL, " +
            "CreatedOn DATETIME NOT NULL, ModifiedOn DATETIME NOT NULL, Address TEXT NOT NULL);" +
            "CREATE TABLE IF NOT EXISTS VendorCommunications (Vendor TEXT PRIMARY KEY, AddressType INTEGER NOT NULL);";

        private readonly SqliteConnection connection;

        public sceUserDatabase()
        {
            connection = new SqliteConnection("Data Source=" + Path.Combine(sceLocalStorage.Folder, "UserDatabase.db3"));
            connection.Open();
            Command(CreateTables).ExecuteNonQuery();
        }

        /// <summary>
        /// Every saved address with its contacts, in the order they were saved.
        /// </summary>
        public IEnumerable<sceAddress> GetAddresses()
        {
            return ReadAddresses(Command("SELECT DatabaseID, Address FROM Addresses ORDER BY DatabaseID"));
        }

        /// <summary>
        /// The saved address with this id; null when there is none.
        /// </summary>
        public sceAddress GetAddress(int databaseId)
        {
            SqliteCommand command = Command("SELECT DatabaseID, Address FROM Addresses WHERE DatabaseID = @DatabaseID");
            command.Parameters.AddWithValue("@DatabaseID", databaseId);
            return ReadAddresses(command).FirstOrDefault();
        }

        /// <summary>
        /// The first saved address with this address number and type; null when there is none.
        /// </summary>
        public sceAddress GetAddress(string number, sceAddressTypes type)
        {
            SqliteCommand command = Command("SELECT DatabaseID, Address FROM Addresses WHERE Number = @Number AND Type = @Type ORDER BY DatabaseID");
            command.Parameters.AddWithValue("@Number", number);
            command.Parameters.AddWithValue("@Type", (int)type);
            return ReadAddresses(command).FirstOrDefault();
        }

        /// <summary>
        /// Saves the address with its contacts, under its DatabaseID when it has one (a replaced
        /// address keeps its id), else under a new one, which the address then carries. CreatedOn
        /// is set to now when unset.
        /// </summary>
        public bool CreateAddress(sceAddress address)
        {
            if (address.CreatedOn == DateTime.MinValue)
            {
                address.CreatedOn = DateTime.Now;
            }

            SqliteCommand command = Command(
                "INSERT INTO Addresses (DatabaseID, Number, Type, IsDefault, CreatedOn, ModifiedOn, Address) " +
                "VALUES (@DatabaseID, @Number, @Type, @IsDefault, @CreatedOn, @ModifiedOn, @Address)");
            command.Parameters.AddWithValue("@DatabaseID", address.DatabaseID == 0 ? (object)DBNull.Value : address.DatabaseID);
            command.Parameters.AddWithValue("@Number", address.AddressNumber);
            command.Parameters.AddWithValue("@Type", (int)address.Type);
            command.Parameters.AddWithValue("@IsDefault", address.IsDefault);
            command.Parameters.AddWithValue("@CreatedOn", address.CreatedOn);
            command.Parameters.AddWithValue("@ModifiedOn", address.ModifiedOn);
            command.Parameters.AddWithValue("@Address", Serialize(address.Clone()));
            command.ExecuteNonQuery();

            address.DatabaseID = Convert.ToInt32(Command("SELECT last_insert_rowid()").ExecuteScalar());
            return true;
        }

        /// <summary>
        /// Removes the saved address with the address's DatabaseID.
        /// </summary>
        public void DeleteAddress(sceAddress address)
        {
            SqliteCommand command = Command("DELETE FROM Addresses WHERE DatabaseID = @DatabaseID");
            command.Parameters.AddWithValue("@DatabaseID", address.DatabaseID);
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// The preselected address type for the vendor, as a new entry; null when none is stored.
        /// </summary>
        public sceVendorCommunication GetVendorCommunication(string vendor)
        {
            SqliteCommand command = Command("SELECT AddressType FROM VendorCommunications WHERE Vendor = @Vendor");
            command.Parameters.AddWithValue("@Vendor", vendor);
            object addressType = command.ExecuteScalar();
            return addressType == null ? null : new sceVendorCommunication(vendor, (sceAddressTypes)Convert.ToInt32(addressType));
        }

        /// <summary>
        /// Stores the preselection (vendor → address type), replacing what is stored for those
        /// vendors.
        /// </summary>
        public void SetVendorCommunication(Dictionary<string, sceAddressTypes> preselection)
        {
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                foreach (KeyValuePair<string, sceAddressTypes> vendor in preselection)
                {
                    SqliteCommand command = Command("INSERT OR REPLACE INTO VendorCommunications (Vendor, AddressType) VALUES (@Vendor, @AddressType)");
                    command.Parameters.AddWithValue("@Vendor", vendor.Key);
                    command.Parameters.AddWithValue("@AddressType", (int)vendor.Value);
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Disconnect()
        {
            connection.Dispose();
        }

        private SqliteCommand Command(string sql)
        {
            return new SqliteCommand(sql, connection);
        }

        /// <summary>
        /// The addresses of the rows (DatabaseID, Address), each a fresh object that is Persisted
        /// with its contacts.
        /// </summary>
        private static List<sceAddress> ReadAddresses(SqliteCommand command)
        {
            List<sceAddress> addresses = new List<sceAddress>();
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    sceAddress address;
                    using (XmlReader xml = XmlReader.Create(new StringReader(reader.GetString(1))))
                    {
                        address = (sceAddress)new DataContractSerializer(typeof(sceAddress)).ReadObject(xml);
                    }
                    address.DatabaseID = Convert.ToInt32(reader.GetValue(0));
                    address.Context.State = sceObjectStates.Persisted;
                    foreach (sceContact contact in address.Contacts)
                    {
                        contact.Context.State = sceObjectStates.Persisted;
                    }
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        private static string Serialize(sceAddress address)
        {
            StringWriter text = new StringWriter();
            using (XmlWriter xml = XmlWriter.Create(text))
            {
                new DataContractSerializer(typeof(sceAddress)).WriteObject(xml, address);
            }
            return text.ToString();
        }
    }
}
