using System;
using System.Text;
using System.Resources;
using Torrilix.Utilities.VCS.SCE.ProcessFlow;

namespace dorviMex.Libraries
{
    /// <summary>
    /// Static translation and parsing helpers backed by the Language resources.
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// Shared by all callers; lookups use the current UI culture.
        /// </summary>
        private static ResourceManager ResManager = new ResourceManager(typeof(dorviMex.Languages.Language));

        /// <summary>
        /// Translates an enumeration value to a word of this language
        /// </summary>
        /// <param name="enumeration">The enumeration item</param>
        /// <returns>Translation or "" when no translation is found</returns>
        public static String GetEnumTranslation<T>(T enumeration) where T : struct, IFormattable, IConvertible, IComparable
        {
            Type enumerationType = typeof(T);

            // Runtime check that the passed type is an enumeration
            if (!enumerationType.IsEnum)
            {
                // The generic constraint can't express "enum" in C#, so the check is made at
                // runtime.
                throw new ArgumentException("Generic Type must be a System.Enum");
            }

            // Get the translation
            try
            {
                String TranslationKey = enumerationType.Name;
                // The resource key is the enum type name plus the member name, for example
                // "Status_Open". GetString returns null, not "", when the key is missing.
                return ResManager.GetString(TranslationKey + "_" + Enum.GetName(typeof(T), enumeration));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Translates a column name to a translation using the given translation parameter
        /// </summary>
        /// <param name="ColumnName">The column name. Like pos.positiontext</param>
        /// <returns>
        /// Returns the column name if no translation exists
        /// </returns>
        public static String GetColumnTranslation(String ColumnName, String Parameter1)
        {
            try
            {
                // Expects "table.column", where each part may carry "=value", for example
                // "pos.text=2". With no dot, indexing [1] throws and the raw name is returned.
                String[] ColumnNameArr = ColumnName.Split('.');
                String[] TablenameEnum = ColumnNameArr[0].Split('=');
                String[] ColumnnameEnum = ColumnNameArr[1].Split('=');

                // If the parameter is empty ("") but the column name contains a =1 use this as
                // translation parameter
                if (String.IsNullOrEmpty(Parameter1))
                {
                    if (ColumnnameEnum.Length > 1)
                    {
                        // For "pos.text=2" with no parameter given, "2" replaces {1}.
                        Parameter1 = ColumnnameEnum[1];
                    }
                }

                // When the key is missing, GetString returns null and .Replace throws, so the
                // catch returns the raw column name.
                return ResManager.GetString("Col_" + TablenameEnum[0] + "_" + ColumnnameEnum[0]).Replace("{1}", Parameter1);
            }
            catch (Exception)
            {
                return ColumnName;
            }
        }

        /// <summary>
        /// Translates a column structure to a translation, filling in its translation parameters
        /// </summary>
        /// <param name="ColumnStructure">The column structure</param>
        /// <returns>
        /// Returns the field name if no translation exists
        /// </returns>
        public static String GetColumnTranslation(ColumnInfoStructure ColumnStructure)
        {
            try
            {
                // Calculation columns use the prefix "calc" and every other type uses "pos", for
                // example "Col_pos_positiontext".
                String FoundTranslation = ResManager.GetString(
                    "Col_" + (ColumnStructure.Type == ColumnInfoType.Calculation ? "calc" : "pos") + "_" + ColumnStructure.FieldName
                );

                // Column name
                if (string.IsNullOrEmpty(FoundTranslation))
                {
                    FoundTranslation = ColumnStructure.FieldName;
                }

                // Parameters
                int ParameterCounter = 1;
                // Parameters fill the placeholders in list order: the first parameter fills {1},
                // the second {2}, and so on.
                foreach (String Parameter in ColumnStructure.TranslationParameters)
                {
                    FoundTranslation = FoundTranslation.Replace("{" + ParameterCounter + "}", Parameter);
                    ParameterCounter++;
                }

                // With no explicit parameters, the enumeration id fills {1}, so the field "text"
                // with id 3 gives "... 3".
                if (ColumnStructure.TranslationParameters.Count == 0 && ColumnStructure.EnumerationId > 0)
                {
                    FoundTranslation = FoundTranslation.Replace("{1}", ColumnStructure.EnumerationId.ToString());
                }

                return FoundTranslation;
            }
            catch (Exception)
            {

                return ColumnStructure.FieldName;
            }
        }

        /// <summary>
        /// Translates a column name to a translation. Does not support any translation parameters -> use the
        /// other method for that
        /// </summary>
        /// <param name="ColumnName">The column name. Like pos.positiontext</param>
        /// <returns>
        /// Returns the column name if no translation exists
        /// </returns>
        public static String GetColumnTranslation(String ColumnName)
        {
            // Forwards with an empty parameter, so a "=value" suffix in the name still fills {1}.
            return Helper.GetColumnTranslation(ColumnName, String.Empty);
        }

        /// <summary>
        /// Gets the order number by a position number.
        /// E.g. 00.00.12.2000 -> 1999
        /// </summary>
        /// <param name="PositionNumber"></param>
        /// <returns></returns>
        public static int GetOrderNumberByPosition(String PositionNumber)
        {

            if (!String.IsNullOrEmpty(PositionNumber))
            {
                String[] SplitResult = PositionNumber.Split('.');
                // Takes the last dot-separated part minus one, so "00.00.12.2000" gives 1999. A
                // non-numeric last part throws FormatException.
                return Int32.Parse(SplitResult[SplitResult.Length - 1]) - 1;
            }

            return 0;
        }

        /// <summary>
        /// Gets the text code for custom positions by the text column name.
        /// Returns empty when no code is found
        /// </summary>
        /// <param name="TextColumn">The position-text column name</param>
        /// <returns></returns>
        public static String GetTextCode(PositionColumnNames TextColumn)
        {
            // Both Text_Positiontitle and Text_PaymentTerms map to "81", so the code alone can't
            // tell these two columns apart.
            switch (TextColumn)
            {
                case PositionColumnNames.Text_Positiontitle:
                    return "81";
                case PositionColumnNames.Text_Short:
                    return "01";
                case PositionColumnNames.Text_Long:
                    return "02";
                case PositionColumnNames.Text_Variant:
                    return "03";
                case PositionColumnNames.Text_Additional:
                    return "21";
                case PositionColumnNames.Text_Notes:
                    return "22";
                case PositionColumnNames.Text_SpecialCommitments:
                    return "31";
                case PositionColumnNames.Text_DeliveryInformation:
                    return "41";
                case PositionColumnNames.Text_DeliveryTerms:
                    return "51";
                case PositionColumnNames.Text_DeliveryDate:
                    return "61";
                case PositionColumnNames.Text_TransportConditions:
                    return "79";
                case PositionColumnNames.Text_PaymentTerms:
                    return "81";
                default:
                    return "";
            }
        }
    }
}
