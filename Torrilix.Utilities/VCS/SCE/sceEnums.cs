namespace Torrilix.Utilities.VCS.SCE
{
    /// <summary>
    /// State of a header object. The callers use several vocabularies for the same five states;
    /// each spelling is an alias of one value, grouped by meaning:
    /// not yet stored / nothing to do (Unchanged), stored on the server or in the address database
    /// (Persisted), to be created (Added), changed since stored (Modified), to be deleted (Deleted).
    /// A data setter of a Persisted object marks it Modified (see sceObject).
    /// </summary>
    public enum sceObjectStates
    {
        Unchanged = 0,
        UNCHANGED = Unchanged,
        objNone = Unchanged,

        Persisted = 1,
        Saved = Persisted,
        Current = Persisted,
        Retrieve = Persisted,

        Added = 2,
        New = Added,
        NEW = Added,
        objAdded = Added,

        Modified = 3,
        Changed = Modified,
        objUpdated = Modified,

        Deleted = 4,
        DELETED = Deleted,
    }

    /// <summary>
    /// Address roles. Exactly None plus the seven roles: the address forms list every name but
    /// "None" and look each one up in Data.AddressTypes.
    /// </summary>
    public enum sceAddressTypes
    {
        None = 0,
        Carrier,
        Owner,
        Payer,
        Client,
        End_customer,
        Invoice_recipient,
        Goods_recipient,
    }

    /// <summary>
    /// Contact roles. Default is the role of the contact an address gets when it has none; it is
    /// Staffer_Sales under a second name, so Data.ContactTypes knows it. There is no None member:
    /// the contact forms count "every member but one" as the number of contact tabs, and the alias
    /// is that one (4 names, 3 roles).
    /// </summary>
    public enum sceContactTypes
    {
        Staffer_Sales = 0,
        Default = Staffer_Sales,
        Staffer_Customer_Service = 1,
        Extra = 2,
    }

    /// <summary>
    /// Communication kinds of a contact; Tel/Phone and Email/EMail are two spellings of one kind.
    /// </summary>
    public enum sceComTypes
    {
        Tel = 0,
        Phone = Tel,
        Email = 1,
        EMail = Email,
        Fax = 2,
        Mobile = 3,
    }

    /// <summary>
    /// Unit of a phase quantity; a new phase counts workstations.
    /// </summary>
    public enum scePhaseQuantityUnit
    {
        Workstations = 0,
        Other = 1,
    }

    /// <summary>
    /// Part of the header a history entry is about (shown by name in the history grid): the
    /// position auto-flags (recorded by the dialog) and the header sections (recorded by
    /// sceStructure.WriteHistory).
    /// </summary>
    public enum sceHistoryArea
    {
        sceHistoryAutoFlags = 0,
        sceHistoryProject = 1,
        sceHistoryFinance = 2,
        sceHistoryAddresses = 3,
        sceHistoryContacts = 4,
        sceHistoryPhases = 5,
        sceHistoryTexts = 6,
        sceHistoryVendorCommunication = 7,
    }

    /// <summary>
    /// What happened to the element a history entry is about.
    /// </summary>
    public enum sceHistoryAction
    {
        sceHistoryAdded = 0,
        sceHistoryChanged = 1,
        sceHistoryDeleted = 2,
    }

    /// <summary>
    /// Who wrote a history entry.
    /// </summary>
    public enum sceHistorySource
    {
        Torrilix = 0,
    }

    /// <summary>
    /// Keys of the data SCE's plug-ins share through scePluginCommunication.
    /// </summary>
    public enum sceCommunicationStandards
    {
        InReadonlyMode = 0,
    }
}
