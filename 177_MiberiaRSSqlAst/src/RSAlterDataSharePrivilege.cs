/*
 * Models the two-keyword ALTER DATA privilege as an immutable syntax-tree node that holds an ALTER
 * keyword and a second keyword. The internal constructors null-check both members. The protected
 * constructors, which take a filler int or a location, skip that check and only assign the fields.
 * Error-node constructors leave both members unset. Tree walkers read the members through GetSlot
 * and SlotCount, the nested Serializer writes and reads them in one fixed order, and Copy, Replace
 * and the Builder all make new nodes through RSEmit.Instance instead of changing this one.
 */
#pragma warning disable CS0160
#pragma warning disable CS1591

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Object representation of Snowflake sql expansion for:&lt;br/&gt;
    /// ALTER_DATA_SHARE_PRIVILEGE := Keyword('ALTER') & Keyword('DATA')
    /// </summary>
    public class RSAlterDataSharePrivilege : RSCompound
        , ISqlObjectPrivileges
    {
        /// <summary>
        /// The first part of the ALTER_DATA_SHARE_PRIVILEGE expansion.&lt;br/&gt;
        /// This member expands into: Snowflake.Common.Script.Ast.SnowflakeKeyword('ALTER')
        /// </summary>
        public readonly SqlKeyword Alter; // Lexical = true;Derived = false

        /// <summary>
        /// The second part of the ALTER_DATA_SHARE_PRIVILEGE expansion.&lt;br/&gt;
        /// This member expands into: Snowflake.Common.Script.Ast.SnowflakeKeyword('DATA')
        /// </summary>
        public readonly RSKeyword DataShare; // Lexical = true;Derived = false

        #region Internal Members
        public const string NodeName = "AlterDataSharePrivilege";

        /// <summary>
        /// Validates first, then chains to the filler overload. MemberValidation either throws or
        /// returns true, so the ternary always forwards alter unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataSharePrivilege(SqlKeyword alter, RSKeyword dataShare)
          : this(MemberValidation(alter, dataShare) ? alter : null, dataShare, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, RSKeyword dataShare)
        {
            // Alter is tested before DataShare, so when both are null the exception names only
            // "Alter".
            var argNull = alter == null ? "Alter" : dataShare == null ? "DataShare" : null;
            if (argNull != null) throw new ArgumentNullException(argNull, "RSAlterDataSharePrivilege must not contain null members.");
            // Returning true lets the check run inside a constructor initializer, where a plain
            // statement is not allowed.
            return true;
        }

        /// <summary>
        /// The unused int only gives this overload a distinct signature. It does no null check, so
        /// callers such as the Serializer can create nodes with null members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataSharePrivilege(SqlKeyword alter, RSKeyword dataShare, int __filler)
          : base(0)
        {
            Alter = alter;
            DataShare = dataShare;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also records the given source
        /// location and passes false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSAlterDataSharePrivilege(SqlKeyword alter, RSKeyword dataShare, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(alter, dataShare) ? alter : null, dataShare)
        { }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataSharePrivilege(ref LocationInfo locationInfo, SqlKeyword alter, RSKeyword dataShare)
          : base(ref locationInfo, false)
        {
            Alter = alter;
            DataShare = dataShare;
        }

        /// <summary>
        /// Members stay null here, because readonly fields that are never assigned keep their
        /// default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSAlterDataSharePrivilege(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataSharePrivilege(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes true as the error flag, which gives an error node with no members; NodeFactory
        /// uses this for error nodes built from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataSharePrivilege(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataSharePrivilege(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AlterDataSharePrivilege; } }

        /// <summary>
        /// Index 0 maps to Alter and 1 to DataShare. Any other index, such as 2, throws, which
        /// keeps this in step with SlotCount returning 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Alter);
                case 1: return slot.Fill(DataShare);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static Factory<RSAlterDataSharePrivilege, Builder> factory;
        /// <summary>
        /// Created on first access and kept in the static field, so later reads return the same
        /// factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<RSAlterDataSharePrivilege, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterDataSharePrivilege, Builder>
        {
            protected override RSAlterDataSharePrivilege CreateErrorNode(ref LocationInfo location) { return new RSAlterDataSharePrivilege(ref location); }
            protected override RSAlterDataSharePrivilege CreateErrorNode(Sequence<PlainAtom> text) { return new RSAlterDataSharePrivilege(text); }
            public override Builder CreateBuilder(RSAlterDataSharePrivilege node) { return new Builder(node); }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it can be found by composition rather
        /// than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAlterDataSharePrivilege>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Alter and then DataShare; CreateObject must read in the same order, because
            /// its casts depend on it.
            /// </summary>
            protected override void WriteChildren(RSAlterDataSharePrivilege node, SerializerContext ctx) { ctx.Write(node.Alter); ctx.Write(node.DataShare); }
            /// <summary>
            /// Uses the filler constructor, so values read back are not null-checked.
            /// </summary>
            protected override RSAlterDataSharePrivilege CreateObject(SerializerContext ctx) { return new RSAlterDataSharePrivilege((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), 0); }
        }

        /// <summary>
        /// Constant reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723832863485L;
        #endregion Internal Members

        #region Copy Members
        /// <summary>
        /// Takes no member overrides. The copy is rebuilt from the current Alter and DataShare and
        /// then handed, with the optional token source, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public RSAlterDataSharePrivilege Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = RSEmit.Instance.CreateAlterDataSharePrivilege(Alter, DataShare);
            TrackCopy(copy, trackerTokenSource);

            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs each member through ctx.Apply and builds a fresh node from the results, leaving
            // this node unchanged.
            return RSEmit.Instance.CreateAlterDataSharePrivilege(ctx.Apply(Alter), ctx.Apply(DataShare));
        }
        #endregion Copy Members

        #region Builder Class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAlterDataSharePrivilege>
        {
            public Builder(RSAlterDataSharePrivilege origin = null) : base(origin) { }

            public override int TypeId { get { return RSConstants.AlterDataSharePrivilege; } }

            protected override RSAlterDataSharePrivilege BuildImpl()
            {
                // With an origin, building is a plain copy that carries the builder's
                // CopyTrackerToken.
                if (Origin != null) return Origin.Copy(CopyTrackerToken);
                // Without an origin only Comments is passed. Any ArgumentNullException raised
                // while creating the node is rethrown as the exception from
                // GetMissingMemberException.
                try { return RSEmit.Instance.AlterDataSharePrivilege(Comments); }
                catch (ArgumentNullException ianx) { throw GetMissingMemberException(ianx); }
            }
        } // class Builder : CompoundBuilder<RSAlterDataSharePrivilege>
        #endregion Builder Class
    } // public class RSAlterDataSharePrivilege : RSCompound, ...
} // namespace Miberia.RS.Sql.Ast
