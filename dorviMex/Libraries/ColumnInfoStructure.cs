/*
 * Describes a grid column, built from an enum member or from a dotted storage string, and renders
 * it back as a grid column name or a storage name. Every constructor sets Type, a lower-case
 * FieldName, EnumerationId and an empty TranslationParameters list. Only one of PositionColumnName
 * or CalcColumnName is set, matching Type. GetColumnName and GetDatabaseName read only Type,
 * CalculationId, FieldName and EnumerationId, so they can be called right after any constructor.
 */
using System;
using System.Collections.Generic;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace dorviMex.Libraries
{
    /// <summary>
    /// Describes one grid column as either a position field or a calculation field. FieldName is
    /// kept in lower case so it matches the resource keys.
    /// </summary>
    public class ColumnInfoStructure
    {
        #region Properties

        /// <summary>
        /// Stays 0 for position columns, and GetColumnName writes it only when it is above 0 and
        /// Type is Calculation.
        /// </summary>
        public int CalculationId { get; set; }

        public ColumnInfoType Type { get; set; }

        public String FieldName { get; set; }

        /// <summary>
        /// A value of 0 or below means no enumeration, and both name methods then leave the suffix
        /// off.
        /// </summary>
        public int EnumerationId { get; set; }

        public List<String> TranslationParameters { get; set; }

        /// <summary>
        /// No constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public ColumnChooserUserView View { get; set; }

        /// <summary>
        /// Left at the enum's default value when Type is Calculation, because the calculation
        /// constructors set only CalcColumnName.
        /// </summary>
        public PositionColumnNames PositionColumnName { get; set; }

        public CalculationColumnNames CalcColumnName { get; set; }

        #endregion

        #region Constructor

        public ColumnInfoStructure(PositionColumnNames Field)
        {
            this.CalculationId = 0;
            this.Type = ColumnInfoType.Position;
            // Enum.GetName returns null for a value that is not a defined member, and ToLower then
            // throws NullReferenceException.
            this.FieldName = System.Enum.GetName(typeof(PositionColumnNames), Field).ToLower();
            this.EnumerationId = 0;
            this.TranslationParameters = new List<String>();
            this.PositionColumnName = Field;
        }

        /// <summary>
        /// Expects "prefix.field" or "prefix.field.enumId". The prefix is ignored; more than three
        /// parts leaves EnumerationId at 0.
        /// </summary>
        public ColumnInfoStructure(String DatabaseField)
        {
            this.CalculationId = 0;
            this.Type = ColumnInfoType.Position;

            // For example, "pos.price.2" splits into "pos", "price" and "2".
            String[] DatabaseFieldStrArr = DatabaseField.Split('.');

            // A string with no dot, such as "price", yields one part and is rejected here.
            if (DatabaseFieldStrArr.Length < 2)
            {
                throw new Exception("DatabaseField parameter has wrong format");
            }

            this.FieldName = DatabaseFieldStrArr[1].ToLower();
            // With exactly two parts the EnumerationId is not assigned and keeps the int default
            // of 0.
            if (DatabaseFieldStrArr.Length == 3)
            {
                // Int32.Parse throws FormatException for a non-numeric part, so "pos.price.x"
                // fails here.
                this.EnumerationId = Int32.Parse(DatabaseFieldStrArr[2]);
            }
            
            this.TranslationParameters = new List<String>();

            // Parse the PositionColumnNames
            this.PositionColumnName = (PositionColumnNames)System.Enum.Parse(typeof(PositionColumnNames), this.FieldName, true);
        }

        public ColumnInfoStructure(PositionColumnNames Field, Int32 EnumerationId)
        {
            this.CalculationId = 0;
            this.Type = ColumnInfoType.Position;
            this.FieldName = System.Enum.GetName(typeof(PositionColumnNames), Field).ToLower();
            this.EnumerationId = EnumerationId;
            this.TranslationParameters = new List<String>();
            this.PositionColumnName = Field;
        }

        /// <summary>
        /// Builds a calculation column whose names carry both the calculation id and the
        /// enumeration suffix.
        /// </summary>
        public ColumnInfoStructure(int CalculationId, CalculationColumnNames Field, Int32 EnumerationId)
        {
            this.CalculationId = CalculationId;
            this.Type = ColumnInfoType.Calculation;
            this.FieldName = System.Enum.GetName(typeof(CalculationColumnNames), Field).ToLower();
            this.EnumerationId = EnumerationId;
            this.TranslationParameters = new List<String>();
            this.CalcColumnName = Field;
        }

        public ColumnInfoStructure(int CalculationId, CalculationColumnNames Field)
        {
            this.CalculationId = CalculationId;
            this.Type = ColumnInfoType.Calculation;
            this.FieldName = System.Enum.GetName(typeof(CalculationColumnNames), Field).ToLower();
            this.EnumerationId = 0;
            this.TranslationParameters = new List<String>();
            this.CalcColumnName = Field;
        }

        /// <summary>
        /// Same format as the position constructor, but the field is parsed as a
        /// CalculationColumnNames member.
        /// </summary>
        public ColumnInfoStructure(int CalculationId, String DatabaseField)
        {
            this.CalculationId = CalculationId;
            this.Type = ColumnInfoType.Calculation;

            // The CalculationId comes from the argument and not from the string, so the prefix
            // part is again ignored.
            String[] DatabaseFieldStrArr = DatabaseField.Split('.');

            if (DatabaseFieldStrArr.Length < 2)
            {
                throw new Exception("DatabaseField parameter has wrong format");
            }

            this.FieldName = DatabaseFieldStrArr[1].ToLower();
            if (DatabaseFieldStrArr.Length == 3)
            {
                this.EnumerationId = Int32.Parse(DatabaseFieldStrArr[2]);
            }

            this.TranslationParameters = new List<String>();

            // Parse the CalculationColumnNames
            this.CalcColumnName = (CalculationColumnNames)System.Enum.Parse(typeof(CalculationColumnNames), this.FieldName, true);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Grid column name. Calculation id 5, field "price", enum 2 gives "calc=5.price=2"; a
        /// position field gives "pos.field=2".
        /// </summary>
        public String GetColumnName()
        {
            String ColumnName = "";

            if (this.Type == ColumnInfoType.Calculation)
            {
                ColumnName = "calc=";
            }
            else
            {
                ColumnName = "pos.";
            }

            // A position column never gets an id segment, even if CalculationId was changed later.
            if (this.CalculationId > 0 && this.Type == ColumnInfoType.Calculation)
            {
                ColumnName += this.CalculationId.ToString() + ".";
            }

            ColumnName += this.FieldName;

            if (this.EnumerationId > 0)
            {
                // Uses "=" here, while GetDatabaseName uses "." before the same number.
                ColumnName += "=" + this.EnumerationId;
            }

            return ColumnName;
        }

        /// <summary>
        /// Storage name using dots and no calculation id, for example "calc.price.2". The position
        /// constructors parse this form back.
        /// </summary>
        public String GetDatabaseName()
        {
            String ColumnName = "";

            // The calculation id is never written here, so "calc.price.2" does not carry the id.
            if (this.Type == ColumnInfoType.Calculation)
            {
                ColumnName = "calc.";
            }
            else
            {
                ColumnName = "pos.";
            }

            ColumnName += this.FieldName;

            // A negative EnumerationId is dropped here as well.
            if (this.EnumerationId > 0)
            {
                ColumnName += "." + this.EnumerationId;
            }

            return ColumnName;
        }

        #endregion
    }
}
