using System.Runtime.Serialization;

namespace Torrilix.Utilities.VCS.SCE.ProcessFlow
{
    // Types only the service contracts name (operations this client never calls). They are empty
    // data contracts so the contracts compile and their messages serialise.

    /// <summary>
    /// Search criteria for workflows; same data contract name and namespace as the proxy's own
    /// WorkflowSearch (RalveVio.ProcessFlow.UI.ProcessFlowServer), so one server takes both.
    /// </summary>
    [DataContract(Name = "WorkflowSearch", Namespace = "http://schemas.datacontract.org/2004/07/Torrilix.ProcessFlow.Server")]
    public class WorkflowSearch { }

    [DataContract] public class ColumnChooserUserViewMetaGetData { }
    [DataContract] public class ColumnChooserUserViewMetaSetData { }
    [DataContract] public class ColumnChooserDefaults { }
    [DataContract] public class ColumnChooserDefaultsMetaGetData { }
    [DataContract] public class ColumnMapping { }
    [DataContract] public class Calculation { }
    [DataContract] public class CalculationMetaGetData { }
    [DataContract] public class CalculationMetaSetData { }
    [DataContract] public class Product { }
    [DataContract] public class ProductMetaGetData { }
    [DataContract] public class ProductMetaSetData { }
    [DataContract] public class ProductAssignmentName { }
    [DataContract] public class ProductCalculation { }
    [DataContract] public class ProductCalculationMetaSetData { }
    [DataContract] public class Worklist { }
    [DataContract] public class WorklistMetaGetData { }
    [DataContract] public class WorklistMetaSetData { }
    [DataContract] public class Notification { }
    [DataContract] public class NotificationMetaGetData { }
    [DataContract] public class NotificationMetaSetData { }
    [DataContract] public class AssignmentTransactionMetaSetData { }
    [DataContract] public class UserMetaSetData { }
}
