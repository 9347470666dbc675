namespace Torrilix.Utilities.VCS.SCE.ProcessFlow
{
    /// <summary>
    /// State of a server object (Document, Workflow, File, DocumentFlag, DocumentFlagRule) in a
    /// save. The obj* names are a second vocabulary for the same values.
    /// </summary>
    public enum ObjectStates
    {
        Unchanged = 0,
        Added = 1,
        Modified = 2,
        Deleted = 3,
        objAdded = Added,
        objUpdated = Modified,
        objDeleted = Deleted,
    }

    /// <summary>
    /// Position column a flag rule filters on.
    /// </summary>
    public enum DocumentFlagRuleFields
    {
        ArticleNumber = 0,
        Series = 1,
    }

    /// <summary>
    /// Right of a group on a document.
    /// </summary>
    public enum AssignmentRights
    {
        None = 0,
        Admin = 1,
        Editor = 2,
        Viewer = 3,
    }

    /// <summary>
    /// Status of an assignment transaction; Accepted is the code's name for Approved.
    /// </summary>
    public enum AssignmentTransactionStatuses
    {
        Requested = 0,
        Approved = 1,
        Accepted = Approved,
        Assigned = 2,
        Declined = 3,
    }

    /// <summary>
    /// Why an assignment was made.
    /// </summary>
    public enum AssignmentClassifications
    {
        None = 0,
        Creation,
        Declined,
        Information,
        MockUpOrder,
        ProjectOrder,
        ProjectRequest,
        TopUpOrder,
    }

    /// <summary>
    /// Kind of an attached file, by its extension.
    /// </summary>
    public enum FileTypes
    {
        Unknown = 0,
        Jpg,
        Png,
        PDF,
    }

    /// <summary>
    /// Where an attached file was added.
    /// </summary>
    public enum FileSources
    {
        AttachmentAssignmentTransaction = 0,
    }

    /// <summary>
    /// Whether a grid column shows position data or calculation data.
    /// </summary>
    public enum ColumnInfoType
    {
        Position = 0,
        Calculation = 1,
    }

    /// <summary>
    /// Position columns; lower-cased, a name is the key of its "Col_pos_" translation.
    /// </summary>
    public enum PositionColumnNames
    {
        ArticleNumber,
        Flags,
        IsAlternative,
        Manufacturer,
        Phase,
        Position_Number,
        PositionText,
        Quantity,
        Series,
        Type,
        Text_Positiontitle,
        Text_Short,
        Text_Long,
        Text_Variant,
        Text_Additional,
        Text_Notes,
        Text_SpecialCommitments,
        Text_DeliveryInformation,
        Text_DeliveryTerms,
        Text_DeliveryDate,
        Text_TransportConditions,
        Text_PaymentTerms,
    }

    /// <summary>
    /// Calculation columns; lower-cased, a name is the key of its "Col_calc_" translation.
    /// </summary>
    public enum CalculationColumnNames
    {
        Discount,
        Discount_Percentage,
        Discount_Total,
        FactorGross_Percentage,
        FactorNet_Percentage,
        Margin,
        Margin_Percentage,
        Position_Gross,
        Position_Gross_Total,
        Position_Net,
        Position_Net_Total,
        Pricing_Quantity,
        Pricing_Quantity_Differs,
        Purchase_Gross,
        Purchase_Gross_Total,
        Purchase_Net,
        Purchase_Net_Total,
        Target,
        Vendor_Discount,
        Vendor_Discount_Percentage,
        Vendor_Discount_Total,
    }

    /// <summary>
    /// Why a lock is removed (RemoveDocumentLock / RemoveCalculationLock).
    /// </summary>
    public enum LockRemovalCauses
    {
        None = 0,
    }
}
