using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;
namespace Miberia.Ora.Sql.Ast
{
    //NOTE: this file is generated, not designed

    /// <summary>
    /// Represents a ORA statistics preference.
    /// </summary>
    #region ORA statistics preference syntax
    //<sql_stats_preference>
    //    : <sql_sp_value>
    //    | <sql_using_clob>
    //    ;
    #endregion
    /// <summary>
    /// <para>
    /// This class is OraUsingClob AST Compound.
    /// </para>
    /// Represents a ORA statistics preference.
    /// </summary>
    public class OraUsingClob
        : OraCompound, IOraAccessParametersOption
    {
        #region Children

        ///<summary>
        ///<c>OraUsingClob.Using</c> AST child/external slot. Represents <c>using</c> of OraUsingClob.
        ///</summary>
        #region ORA statistics preference syntax
        //<sql_stats_preference>
        //    : <kw:using> <kw:clob> <query:
        //    ;
        #endregion
        public readonly SqlKeyword Using;

        ///<summary>
        ///<c>OraUsingClob.Clob</c> AST child/external slot. Represents <c>clob</c> of OraUsingClob.
        ///</summary>
        #region ORA statistics preference syntax
        //<sql_stats_preference>
        //    : <kw:using> <kw:clob> <query:
        //    ;
        #endregion
        public readonly SqlKeyword Clob;

        ///<summary>
        ///<c>OraUsingClob.Subquery</c> AST child/external slot. Represents <c>subquery</c> of OraUsingClob.
        ///</summary>
        #region ORA statistics preference syntax
        //<sql_stats_preference>
        //    : <kw:using> <kw:clob> <query:
        //    ;
        #endregion
        public readonly SqlSubQuery Subquery;
        #endregion

        /// <summary>
        /// The name of the OraUsingClob Compound.
        /// </summary>
        public const string NodeName = "UsingClob";

        /// <summary>
        /// Produces error nodes for unparsable input and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraUsingClob, Builder>
        {
            protected override OraUsingClob CreateErrorNode(ref LocationInfo location)
                => new OraUsingClob(ref location);

            protected override OraUsingClob CreateErrorNode(Sequence<PlainAtom> text)
                => new OraUsingClob(text);

            public override Builder CreateBuilder(OraUsingClob node)
                => new Builder(node);
        }

        /// <summary>
        /// This is filled in on first access of Factory. Concurrent first calls may each create a
        /// factory, and the last assignment wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// This key identifies this node type in serialized streams. Changing it breaks reading of
        /// data written with the old value.
        /// </summary>
        private const long uniqueKey = 639276723778703159L;

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraUsingClob(SqlKeyword @using, SqlKeyword clob, SqlSubQuery subquery)
            : this(MemberValidation(@using, clob, subquery) ? @using : default, clob, subquery, 0)
        {
        }

        /// <summary>
        /// This either returns true or throws. It runs inside the constructor initializer, before
        /// the base constructor. The checks go in order, and only the first null member is named.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods.")]
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        private static bool MemberValidation(SqlKeyword @using, SqlKeyword clob, SqlSubQuery subquery)
        {
            // This casts to object so the checks compare references and skip any == operator on
            // the node types.
            var paramName = 
                (object)@using == null ? "Using" : 
                (object)clob == null ? "Clob" : 
                (object)subquery == null ? "Subquery" : 
                default;

            if (!(paramName is null))
            {
                throw new ArgumentNullException(paramName, "OraUsingClob must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int keeps this signature apart from the public constructor, so calls with it
        /// skip validation. The serializer relies on this.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801: Remove unused parameter", MessageId = "__filler")]
        [ExcludeFromCodeCoverage]
        protected OraUsingClob(SqlKeyword @using, SqlKeyword clob, SqlSubQuery subquery, int __filler)
                : base(0)
        {
            // Children are stored as given, so callers must pass values that were already
            // validated.
            Using = @using;
            Clob = clob;
            Subquery = subquery;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraUsingClob(SqlKeyword @using, SqlKeyword clob, SqlSubQuery subquery, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@using, clob, subquery) ? @using : default, clob, subquery)
        {
        }

        /// <summary>
        /// This is the located, unchecked constructor. The false passed to the base class marks the
        /// node as not an error.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected OraUsingClob(ref LocationInfo locationInfo, SqlKeyword @using, SqlKeyword clob, SqlSubQuery subquery)
            : base(ref locationInfo, false)
        {
            Using = @using;
            Clob = clob;
            Subquery = subquery;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUsingClob(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUsingClob(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraUsingClob(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraUsingClob(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// This id must match the Builder's TypeId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.UsingClob;

        /// <summary>
        /// Slot order is Using, Clob, Subquery. It matches SlotCount and the serializer's write
        /// order.
        /// </summary>
        [SuppressMessage("Optimization", "CS0162:Unreachable code detected", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Using);
                case 1: return slot.Fill(Clob);
                case 2: return slot.Fill(Subquery);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Keep this in step with the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraUsingClob, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// The USING and CLOB keywords are always carried over. Only Subquery can be replaced.
        /// </summary>
        [SuppressMessage("Design", "CA1054")]
        /// <summary>
        /// <para>
        /// <br/><c>Copy</c><br/><br/>
        /// Copy this node replacing the non-null parameters.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraUsingClob Copy(SqlSubQuery subquery = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current Subquery, so Copy can never clear it.
            var node = OraEmit.Instance.CreateUsingClob(Using, Clob, subquery == default ? Subquery : subquery);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The replacer is applied to every child, and the node is rebuilt in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateUsingClob(ctx.Apply(Using), ctx.Apply(Clob), ctx.Apply(Subquery));

        #region ReflectionSupport

        #endregion

		
        #region Serialization

        /// <summary>
        /// This is exported so the serializer registry can find it by its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraUsingClob>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraUsingClob node, SerializerContext ctx)
            {
                ctx.Write(node.Using);
                ctx.Write(node.Clob);
                ctx.Write(node.Subquery);
            }

            /// <summary>
            /// The reads happen left to right, in the order they were written. The trailing default
            /// selects the unchecked constructor.
            /// </summary>
            protected override OraUsingClob CreateObject(SerializerContext ctx)
                => new OraUsingClob((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlSubQuery)ctx.Read(), default);
        }
        #endregion

        /// <summary>
        /// This class is the <c>OraUsingClob</c> custom purpose Builder.
        /// </summary>
        /// <seealso cref="CompoundBuilder{TNode}"/>
        /// <seealso cref="IAstCompoundBuilder"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraUsingClob>
        {
            /// <summary>
            /// Only Subquery is held, because the two keywords are fixed.
            /// </summary>
            private BaseBuilder.Member<SqlSubQuery> subquery;
            
            /// <summary>
            /// This method is the default constructor for Node Builders.
            /// </summary>
            /// <param name="origin">
            /// This parameter determines the origin OraUsingClob of this OraUsingClob Builder,  
            /// if it originally has one. Otherwise, it will be null.
            /// </param>
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            [SuppressMessage("Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
            public Builder(OraUsingClob origin = default)
                : base(origin)
            {  
                // Without an origin, Subquery starts unset, and Build reports it as missing.
                if (origin != default)
                {
                  subquery.Value = origin.Subquery;
                }
            }

            /// <summary>
            /// This must equal the node's AstType.
            /// </summary>
            public override int TypeId => OraConstants.UsingClob;

            /// <summary>
            /// <para>Corresponds to <c>subquery</c> member.</para>
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value can't be null.</exception>
            [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors")]
            public SqlSubQuery Subquery
            {
                get { return subquery.Value; }
                // The setter rejects null, so the member can only be left unset by never assigning
                // it.
                set { subquery.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Subquery)} value can't be null."), this); }
            }

            /// <summary>
            /// This returns a nested builder for Subquery, creating it through the factory if
            /// needed.
            /// </summary>
            public TBuilder GetSubqueryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlSubQuery
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref subquery);

            /// <summary>
            /// This replaces Subquery with a builder whose result is taken when this builder is
            /// built.
            /// </summary>
            public void SetSubqueryBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlSubQuery
                => subquery.SetBuilder(builder, this);

            /// <summary>
            /// This exposes the member field by reference, so a proxy can read and write it in
            /// place.
            /// </summary>
            public MemberProxy<SqlSubQuery> GetSubquerySlot()
                => CreateMemberProxy<Builder, SqlSubQuery>(this, static builder => ref builder.subquery);

            /// <summary>
            /// Builds a can't be null OraUsingClob node based on the builder settings and values.
            /// </summary>
            /// <returns>The built OraUsingClob node.</returns>
            /// <exception cref="AggregateException">
            /// Some exceptions that occurred during the validation of the members are wrapped in an AggregateException with ArgumentException.
            /// </exception>
            /// <exception cref="InvalidOperationException">
            /// If the node wasn't created by a factory, or AST reference set was not set before this method call.
            /// </exception>
            protected override OraUsingClob BuildImpl()
            {
                // Builders started from an existing node copy it, which keeps that node's
                // keywords.
                if (Origin != default)
                    return Origin.Copy(subquery.GetValue(), CopyTrackerToken);

                // An unset Subquery surfaces from the emitter as an ArgumentNullException.
                try
                {
                    return OraEmit.Instance.UsingClob(
                        subquery.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // The null error is converted to the builder's missing-member error.
                    throw GetMissingMemberException(ex);
                }
            }
		}}
}
