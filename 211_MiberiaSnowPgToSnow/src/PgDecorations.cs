/*
 * Extension helpers that attach typed values, called decorations, to AST nodes through an
 * IDecorable instance and read them back. Each kind of value has its own private long key. Most
 * setters delegate to DecorationUtils.SetDecoration, and getters fall back to a fixed default when
 * nothing was stored: an empty string, null, false, Unclassified or Unspecified. Enum values are
 * stored as int and cast back on read. The insert-on-conflict plan keeps a second flag so readers
 * can tell "planned with no plan" apart from "never planned".
 */
using System.Collections.Generic;

namespace Miberia.Snow.PgToSnow
{
    /// <summary> Contains the decorations a used by the PostgreSQL conversion 
    /// </summary>
    public static class PgDecorations
    {
        /// <summary>
        /// Each key must differ from every other key here, otherwise two kinds would share storage.
        /// Their value types differ (bool, int, string, HashSet), so a clash would break reads as
        /// well.
        /// </summary>
        private const long FoundLocalVariableDeclare = 638271088691512360L;
        private const long FoundExpression = 638277309151250300L;
        private const long ProcedureWithDynamicSql = 638689584978524015L;

        private const long ViewWithValuesOption = 638792147836247980L; //Flag marking a view that uses a VALUES clause
        private const long RecordUsageKind = 638939174520000000L;
        private const long ReferencedLoopLabel = 638954412000000001L;
        private const long CapturedRecordField = 638954412000000002L;
        private const long CapturedRecordCaptureName = 638954412000000003L;
        private const long CapturedRecordDataType = 639270411000000001L;
        private const long CapturedVariantNames = 639270411000000002L;
        private const long ScriptingBindableNames = 639269181931286400L;

        private const long InsertOnConflictUpdateFacts = 639277000000000001L;

        /// <summary>
        /// Stores the facts unconditionally; a null argument is passed through as is.
        /// </summary>
        public static void SetInsertOnConflictUpdateFacts(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, PgInsertOnConflictUpdateFacts facts)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, InsertOnConflictUpdateFacts, facts);
        }

        /// <summary>
        /// Returns null when no facts were stored for the node.
        /// </summary>
        public static PgInsertOnConflictUpdateFacts GetInsertOnConflictUpdateFacts(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, InsertOnConflictUpdateFacts, (PgInsertOnConflictUpdateFacts?)null);
        }

        /// <summary>
        /// The plan and its read flag live under separate keys so the flag can be set even when
        /// there is no plan to store.
        /// </summary>
        private const long InsertOnConflictPlan = 639277000000000002L;
        private const long InsertOnConflictPlanRead = 639277000000000003L;

        public static void SetInsertOnConflictPlan(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, PgInsertOnConflictPlan plan)
        {
            // A null plan is not stored, so TryGetInsertOnConflictPlan later reports a null plan
            // for it.
            if (plan != null)
                Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, InsertOnConflictPlan, plan);
            // Mark the node as already planned even when the plan is null.
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, InsertOnConflictPlanRead, true);
        }

        /// <summary>
        /// The out value is the stored plan or null, and the return value is the read flag. For
        /// example, after SetInsertOnConflictPlan(null) this returns true with a null plan, while a
        /// node never passed to the setter returns false with a null plan.
        /// </summary>
        public static bool TryGetInsertOnConflictPlan(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, out PgInsertOnConflictPlan plan)
        {
            plan = Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, InsertOnConflictPlan, (PgInsertOnConflictPlan?)null);
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, InsertOnConflictPlanRead, false);
        }

        public static void SetRecordUsageKind(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, PgRecordUsageKind kind)
        {
            // The enum is stored as its int value. GetRecordUsageKind casts it back and yields
            // Unclassified when nothing is stored.
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, RecordUsageKind, (int)kind);
        }

        public static PgRecordUsageKind GetRecordUsageKind(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            return (PgRecordUsageKind)Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, RecordUsageKind, (int)PgRecordUsageKind.Unclassified);
        }

        public static void SetReferencedLoopLabel(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, string label)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, ReferencedLoopLabel, label);
        }

        public static string GetReferencedLoopLabel(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            // The trailing ?? turns a stored null into an empty string, so callers never receive
            // null. The same pattern is used by the other string getters here.
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, ReferencedLoopLabel, string.Empty) ?? string.Empty;
        }

        public static void SetCapturedRecordField(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, string field)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, CapturedRecordField, field);
        }

        public static string GetCapturedRecordField(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, CapturedRecordField, string.Empty) ?? string.Empty;
        }

        public static void SetCapturedRecordCaptureName(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, string captureName)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, CapturedRecordCaptureName, captureName);
        }

        public static string GetCapturedRecordCaptureName(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, CapturedRecordCaptureName, string.Empty) ?? string.Empty;
        }

        // Resolve the capture alias for a captured record field, falling back to the
        // "<field>_value" default when the node carries no capture-name decoration.
        public static string ResolveCapturedRecordCaptureName(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, string field)
        {
            var captureName = string.Empty;
            // A null node skips the lookup, and a stored empty string counts as no capture name.
            // For example, field "amount" with no decoration resolves to "amount_value".
            if (node != null)
                captureName = node.GetCapturedRecordCaptureName(instance);
            return string.IsNullOrEmpty(captureName) ? field + "_value" : captureName;
        }

        /// <summary>
        /// Renders a captured-field record access as a host-parameter reference named after
        /// the field's resolved capture name.
        /// </summary>
        public static Miberia.AnsiSql.AST.SqlExpr ToCapturedFieldHostParameter(
            this Miberia.AnsiSql.AST.SqlQualifiedNameExpr node, Zenletia.Common.AST.IDecorable instance)
        {
            // An undecorated node yields an empty field, so the fallback name becomes just
            // "_value".
            var field = node.GetCapturedRecordField(instance);
            var captureName = node.ResolveCapturedRecordCaptureName(instance, field);
            // The resolved name is wrapped as a single-part name and then as a host parameter
            // reference.
            return Miberia.AnsiSql.AST.SqlEmit.Instance.HostParameterName(
                Miberia.AnsiSql.AST.SqlEmit.Instance.SingleNameExpr(captureName));
        }

        public static void SetCapturedRecordDataType(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, string description)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, CapturedRecordDataType, description);
        }

        public static string GetCapturedRecordDataType(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, CapturedRecordDataType, string.Empty) ?? string.Empty;
        }

        public static void SetCapturedVariantNames(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, System.Collections.Generic.HashSet<string> names)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, CapturedVariantNames, names);
        }

        public static System.Collections.Generic.HashSet<string> GetCapturedVariantNames(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            // Returns null, not an empty set, when no names were recorded, so callers must check
            // for null.
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, CapturedVariantNames, (System.Collections.Generic.HashSet<string>?)null);
        }

        public static void SetScriptingBindableNames(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance, System.Collections.Generic.HashSet<string> names)
        {
            Miberia.Snow.Common.Utils.DecorationUtils.SetDecoration(node, instance, ScriptingBindableNames, names);
        }

        public static System.Collections.Generic.HashSet<string> GetScriptingBindableNames(this Zenletia.Common.AST.ICompound node,
            Zenletia.Common.AST.IDecorable instance)
        {
            // Also returns null when nothing was set.
            return Miberia.Snow.Common.Utils.DecorationUtils.GetDecoration(node, instance, ScriptingBindableNames, (System.Collections.Generic.HashSet<string>?)null);
        }

        public static void SetIsViewWithValuesOption(this Miberia.AnsiSql.AST.SqlCreateView node, Zenletia.Common.AST.IDecorable instance)
        {
            // Writes through the instance's bool decoration directly rather than through
            // DecorationUtils. There is no helper here to clear the flag once set.
            instance.GetDecoration<bool>(ViewWithValuesOption).Save(node, true);
        }

        public static bool IsViewWithValuesOption(this Miberia.AnsiSql.AST.SqlCreateView node, Zenletia.Common.AST.IDecorable instance)
            => GetDecoration(node, instance, ViewWithValuesOption, false);

        public static void SetProcedureWithDynamicSql(this Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance, HashSet<string> queryNames)
        {
            // Merges instead of overwriting: the current set is read, or a fresh empty set is
            // created when none is stored, and then the union is saved. For example, stored {q1}
            // plus {q1, q2} saves {q1, q2}, and repeated calls accumulate.
            var decor = instance.GetDecoration<HashSet<string>>(ProcedureWithDynamicSql);
            var current = GetDecoration(node, instance, ProcedureWithDynamicSql, new HashSet<string>());
            current.UnionWith(queryNames);
            decor.Save(node, current);
        }

        /// <summary>
        /// Returns the recorded query names, or a new empty set when none were recorded; an empty
        /// result means nothing was marked.
        /// </summary>
        public static HashSet<string> IsProcedureWithDynamicSql(this Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance)
            => GetDecoration(node, instance, ProcedureWithDynamicSql, new HashSet<string>());

        public static void SetDecorationFoundLocalVariableDeclare(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance)
        {
            // A null node is ignored here, and the matching getter returns false for null.
            if (node is null) return;
            instance.GetDecoration<bool>(FoundLocalVariableDeclare).Save(node, true);
        }
        public static bool GetDecorationFoundLocalVariableDeclare(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance)
        {
            return (node is null) ? false : GetDecoration(node, instance, FoundLocalVariableDeclare, false);
        }

        public static void SetDecorationFoundExpression(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance, PgStatementCategoryEnum value)
        {
            if (node is null) return;
            // The category is stored as its int value, and the getter casts it back and uses
            // Unspecified for a null node or a missing value.
            instance.GetDecoration<int>(FoundExpression).Save(node, (int)value);
        }
        public static PgStatementCategoryEnum GetDecorationFoundExpression(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance)
        {
            return (node is null) ? PgStatementCategoryEnum.Unspecified :
                (PgStatementCategoryEnum)GetDecoration(node, instance, FoundExpression, (int)PgStatementCategoryEnum.Unspecified);
        }

        /// <summary>
        /// Shared read path for the typed getters. A null instance or a node without a stored value
        /// returns defaultValue, which is never saved. A fresh default collection is therefore not
        /// kept unless the caller saves it, as SetProcedureWithDynamicSql does.
        /// </summary>
        private static T GetDecoration<T>(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.IDecorable instance, long decorationKey, T defaultValue)
        {
            var decor = instance?.GetDecoration<T>(decorationKey);
            if (decor is not null)
            {
                if (decor.TryGetValue(node, out var decorValue))
                    return decorValue;
            }
            return defaultValue;
        }
    }
}
