/*
 * Defines plain data holders for matched T-SQL patterns and the abstract FunctionNameManager base.
 * Each holder has a nested serializer delegate that writes and reads its properties in one fixed
 * order. The manager hands out numbered object names built from a token supplied by a subclass. It
 * maps registered AST nodes to FunctionObjectInfo entries, and maps each variable name to the
 * object name that last claimed it. A node must be registered with AddPattern before
 * AddVariableToObjectList or GetObjectInfoName can find it; until then those calls do nothing or
 * return the UnsupportedNode text.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Holds the parameters and position flags of one matched pattern; it has no behavior of its
    /// own, and its serializer fixes how its twelve properties are stored.
    /// </summary>
    public class TSqlPriorCycleDateLoopShape
    {
        public TSqlAtNameExpr ClientType { get; set; }
        public TSqlAtNameExpr ProcessDate { get; set; }
        public int StartOffset { get; set; }
        public int JoinConjunct { get; set; }
        public int TypeConjunct { get; set; }
        public int DateConjunct { get; set; }
        public bool JoinLeftOnFirstTable { get; set; }
        public bool TypeColumnOnLeft { get; set; }
        public bool TypeColumnOnFirstTable { get; set; }
        public bool DateColumnOnLeft { get; set; }
        public bool DateColumnOnFirstTable { get; set; }
        public bool LookupOnRight { get; set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlPriorCycleDateLoopShapeSerializer : SerializerDelegate<TSqlPriorCycleDateLoopShape>
        {
            public override long Key
            {
                get
                {
                    return 639341136000000043L;
                }
            }

            protected override TSqlPriorCycleDateLoopShape CreateObject(
                SerializerContext ctx)
            {
                return new TSqlPriorCycleDateLoopShape();
            }

            protected override void Deserialize(
                TSqlPriorCycleDateLoopShape node,
                SerializerContext ctx)
            {
                // Reads must follow exactly the order of the writes in Serialize, because ctx.Read
                // takes the next value with no field name; reordering or adding a property on one
                // side only would cast the wrong value, throwing InvalidCastException or silently
                // filling a field of the same type.
                node.ClientType = (TSqlAtNameExpr)ctx.Read();
                node.ProcessDate = (TSqlAtNameExpr)ctx.Read();
                // Unboxing casts to int and bool throw NullReferenceException if the stored value
                // is null, unlike the int? reads used in the other shapes.
                node.StartOffset = (int)ctx.Read();
                node.JoinConjunct = (int)ctx.Read();
                node.TypeConjunct = (int)ctx.Read();
                node.DateConjunct = (int)ctx.Read();
                node.JoinLeftOnFirstTable = (bool)ctx.Read();
                node.TypeColumnOnLeft = (bool)ctx.Read();
                node.TypeColumnOnFirstTable = (bool)ctx.Read();
                node.DateColumnOnLeft = (bool)ctx.Read();
                node.DateColumnOnFirstTable = (bool)ctx.Read();
                node.LookupOnRight = (bool)ctx.Read();
            }

            protected override void Serialize(
                TSqlPriorCycleDateLoopShape node,
                SerializerContext ctx)
            {
                ctx.Write(node.ClientType);
                ctx.Write(node.ProcessDate);
                ctx.Write(node.StartOffset);
                ctx.Write(node.JoinConjunct);
                ctx.Write(node.TypeConjunct);
                ctx.Write(node.DateConjunct);
                ctx.Write(node.JoinLeftOnFirstTable);
                ctx.Write(node.TypeColumnOnLeft);
                ctx.Write(node.TypeColumnOnFirstTable);
                ctx.Write(node.DateColumnOnLeft);
                ctx.Write(node.DateColumnOnFirstTable);
                ctx.Write(node.LookupOnRight);
            }
        }
    }

    /// <summary>
    /// Holds one parameter, an optional length and two string lists for a matched pattern, saved in
    /// the order Parameter, Length, Searches, Replacements.
    /// </summary>
    public class TSqlTableVariableReplaceFoldShape
    {
        public TSqlAtNameExpr Parameter { get; set; }
        public int? Length { get; set; }
        /// <summary>
        /// Searches and Replacements start empty, so a new shape can be filled without null checks;
        /// Deserialize replaces both lists with whatever was stored, which is null if null was
        /// written.
        /// </summary>
        public List<string> Searches { get; set; } = new();
        public List<string> Replacements { get; set; } = new();

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlTableVariableReplaceFoldShapeSerializer : SerializerDelegate<TSqlTableVariableReplaceFoldShape>
        {
            public override long Key
            {
                get
                {
                    return 639341136000000059L;
                }
            }

            protected override TSqlTableVariableReplaceFoldShape CreateObject(
                SerializerContext ctx)
            {
                return new TSqlTableVariableReplaceFoldShape();
            }

            protected override void Deserialize(
                TSqlTableVariableReplaceFoldShape node,
                SerializerContext ctx)
            {
                node.Parameter = (TSqlAtNameExpr)ctx.Read();
                // Length is read as int?, so a stored null comes back as null instead of failing
                // the cast.
                node.Length = (int?)ctx.Read();
                node.Searches = (List<string>)ctx.Read();
                node.Replacements = (List<string>)ctx.Read();
            }

            protected override void Serialize(
                TSqlTableVariableReplaceFoldShape node,
                SerializerContext ctx)
            {
                ctx.Write(node.Parameter);
                ctx.Write(node.Length);
                ctx.Write(node.Searches);
                ctx.Write(node.Replacements);
            }
        }
    }

    /// <summary>
    /// Plain record of flags and counts for one pattern; Length and TallyRowCount are nullable and
    /// come back null when null was written, while the other four need stored values.
    /// </summary>
    public class TSqlStringAccumulatorShape
    {
        public int? Length { get; set; }
        public bool IsInitialized { get; set; }
        public bool AppendsWithCompoundAssignment { get; set; }
        public int AppendedOperandCount { get; set; }
        public bool ReadsInformationSchemaColumns { get; set; }
        public int? TallyRowCount { get; set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlStringAccumulatorShapeSerializer : SerializerDelegate<TSqlStringAccumulatorShape>
        {
            public override long Key
            {
                get
                {
                    return 639341136000000031L;
                }
            }

            protected override TSqlStringAccumulatorShape CreateObject(
                SerializerContext ctx)
            {
                return new TSqlStringAccumulatorShape();
            }

            protected override void Deserialize(
                TSqlStringAccumulatorShape node,
                SerializerContext ctx)
            {
                node.Length = (int?)ctx.Read();
                node.IsInitialized = (bool)ctx.Read();
                node.AppendsWithCompoundAssignment = (bool)ctx.Read();
                node.AppendedOperandCount = (int)ctx.Read();
                node.ReadsInformationSchemaColumns = (bool)ctx.Read();
                node.TallyRowCount = (int?)ctx.Read();
            }

            protected override void Serialize(
                TSqlStringAccumulatorShape node,
                SerializerContext ctx)
            {
                ctx.Write(node.Length);
                ctx.Write(node.IsInitialized);
                ctx.Write(node.AppendsWithCompoundAssignment);
                ctx.Write(node.AppendedOperandCount);
                ctx.Write(node.ReadsInformationSchemaColumns);
                ctx.Write(node.TallyRowCount);
            }
        }
    }

    /// <summary>
    /// Holds three parameters and three position flags for one pattern, written and read back in
    /// declaration order.
    /// </summary>
    public class TSqlTradingDayLoopShape
    {
        public TSqlAtNameExpr Country { get; set; }
        public TSqlAtNameExpr Date { get; set; }
        public TSqlAtNameExpr Days { get; set; }
        public bool CountryConjunctFirst { get; set; }
        public bool CountryColumnOnLeft { get; set; }
        public bool DateColumnOnLeft { get; set; }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class TSqlTradingDayLoopShapeSerializer : SerializerDelegate<TSqlTradingDayLoopShape>
        {
            public override long Key
            {
                get
                {
                    return 639341136000000017L;
                }
            }

            protected override TSqlTradingDayLoopShape CreateObject(
                SerializerContext ctx)
            {
                return new TSqlTradingDayLoopShape();
            }

            protected override void Deserialize(
                TSqlTradingDayLoopShape node,
                SerializerContext ctx)
            {
                node.Country = (TSqlAtNameExpr)ctx.Read();
                node.Date = (TSqlAtNameExpr)ctx.Read();
                node.Days = (TSqlAtNameExpr)ctx.Read();
                node.CountryConjunctFirst = (bool)ctx.Read();
                node.CountryColumnOnLeft = (bool)ctx.Read();
                node.DateColumnOnLeft = (bool)ctx.Read();
            }

            protected override void Serialize(
                TSqlTradingDayLoopShape node,
                SerializerContext ctx)
            {
                ctx.Write(node.Country);
                ctx.Write(node.Date);
                ctx.Write(node.Days);
                ctx.Write(node.CountryConjunctFirst);
                ctx.Write(node.CountryColumnOnLeft);
                ctx.Write(node.DateColumnOnLeft);
            }
        }
    }

    /// <summary>
    /// A subclass supplies ObjectToken as the name prefix and UnsupportedNode as the fallback name.
    /// The dictionaries and the counter declared here carry all the naming state, which a derived
    /// serializer must save and restore together.
    /// </summary>
    public abstract class FunctionNameManager
    {
        public Zenletia.Common.AST.IAst CurrentObject { get; set; }
        protected int ObjectCount { get; set; }
        public abstract string ObjectToken { get; }
        public abstract string UnsupportedNode { get; }

        public string GetObjectName()
        {
            // Pre-increment makes the first call return the token followed by 1, so a token of "T"
            // gives "T1", then "T2"; nothing here resets the counter, so names stay distinct for
            // this instance and after a reload that restores ObjectCount.
            return $"{ObjectToken}{++ObjectCount}";
        }

        public string GetObjectInfoName(Zenletia.Common.AST.IAst node)
        {
            // A node never passed to AddPattern yields the UnsupportedNode text rather than null;
            // a null node makes Dictionary.TryGetValue throw ArgumentNullException, unlike
            // AddVariableToObjectList, which checks for null first.
            if (FunctionObjectNames.TryGetValue(node, out var objectInfo))
            {
                return objectInfo.Name;
            }

            return UnsupportedNode;
        }

        public void AddVariableToObjectList(Zenletia.Common.AST.IAst node, string variable)
        {
            // Null or unregistered nodes return at once, so the variable is recorded in neither
            // CteVariables nor VariableObject.
            if (node == null
                || !FunctionObjectNames.TryGetValue(node, out var objectInfo))
            {
                return;
            }

            // The list takes every call, so adding the same variable twice leaves two entries in
            // CteVariables while VariableObject holds it once.
            objectInfo.CteVariables.Add(variable);
            // If this objectName is already there, just replace it.
            if (!VariableObject.TryAdd(variable, objectInfo.Name))
            {
                // The entry moves to the newest object: if v was added under T1 and then under T2,
                // VariableObject[v] becomes "T2" while T1's CteVariables still lists v.
                VariableObject[variable] = objectInfo.Name;
            }
        }

        public void AddPattern(Zenletia.Common.AST.IAst pattern, FunctionObjectInfo objectInfo)
        {
            // TryAdd keeps the first registration: calling again with the same node leaves the
            // earlier FunctionObjectInfo in place and drops the new one without error.
            FunctionObjectNames.TryAdd(pattern, objectInfo);
        }

        /// <summary>
        /// Keys are AST nodes compared by their own Equals and GetHashCode; the public setter lets
        /// a serializer replace the whole map on load.
        /// </summary>
        public Dictionary<Zenletia.Common.AST.IAst, FunctionObjectInfo> FunctionObjectNames { get; set; } = new();

        /// <summary>
        /// Maps a variable name to the Name of the object that most recently claimed it through
        /// AddVariableToObjectList.
        /// </summary>
        public Dictionary<string, string> VariableObject { get; set; } = new();

        /// <summary>The Ansi SQL emit service.</summary>
        protected SqlEmit Sql { get; } = SqlEmit.Instance;
    }
}
