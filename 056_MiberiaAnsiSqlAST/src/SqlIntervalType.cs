/*
 * Represents the SQL INTERVAL data type as an immutable tree node holding the INTERVAL keyword and
 * an optional interval qualifier. The internal constructors check the required keyword before
 * delegating, while the protected filler constructor used by deserialization assigns members
 * directly. Children are exposed through two indexed slots, and the serializer writes and reads
 * those same two children in that order. Copy, Replace and the nested Builder never call
 * constructors; they create new nodes through SqlEmit.Instance. A Builder seeded from an existing
 * node finishes through Copy, so that node's keyword carries over.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// The SqlIntervalType class.
    /// </summary>
	[Category("Data Type")]
	public class SqlIntervalType : SqlDataType, IDynamicGrammarElement
	{
        /// <summary>
        /// Required keyword. The validating constructors reject null here, and it fills slot 0.
        /// </summary>
        public readonly SqlKeyword Interval;
        /// <summary>
        /// Optional qualifier. When it is absent the node renders as a bare INTERVAL, and slot 1 is
        /// filled through the option itself.
        /// </summary>
        public readonly Option<SqlIntervalQualifier> IntervalQualifier;

        /// <summary>
        /// A string indicating the type name when creating a node.
        /// </summary>
        public const string NodeName = "IntervalType";
		/// <summary>
        /// Gets the Type value.
        /// </summary>
        public override SqlType Value => SqlType.Interval;
        /// <summary>
        /// Joins the fixed word INTERVAL with a space and the qualifier's own text when a qualifier
        /// is present; a qualifier whose text is YEAR TO MONTH yields INTERVAL YEAR TO MONTH, and
        /// no qualifier yields INTERVAL.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            var qualifier = IntervalQualifier.HasValue ? $" {IntervalQualifier.Value.GetText()}" : string.Empty;
            return $"INTERVAL{qualifier}";
        }

        /// <summary>
        /// Ignores the requested format and the qualifier, so every interval type reports the same
        /// name.
        /// </summary>
        public override string GetName(NameFormat format) => "INTERVAL";

        /// <summary>
        /// Yields exactly one entry, an empty string, whatever the node holds.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get { yield return string.Empty; }
        }

        /// <summary>
        /// Creates a SqlIntervalType node. This constructor shouldn't be used to create instances,
        /// use SqlEmit.IntervalType instead.
        /// </summary>
        /// <param name="interval">The value of the Interval member.</param>
        /// <param name="intervalQualifier">The value of the IntervalQualifier member.</param>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalType(SqlKeyword interval, Option<SqlIntervalQualifier> intervalQualifier) : this(MemberValidation(interval) ? interval : null, intervalQualifier, 0) { }
        /// <summary>
        /// Runs inside the chained constructor's argument list, so the null check happens before
        /// any base construction; a null keyword throws ArgumentNullException with Interval as the
        /// parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword interval)
        {
            var context = (interval == null) ? "Interval" : null;
            if (context != null) throw new System.ArgumentNullException(context, "SqlIntervalType must not contain null members.");
            return true;
        }
		/// <summary>
		/// Assigns members without validation and without location info. The int argument exists
		/// only to separate this signature from the validating internal one, and the serializer
		/// calls this overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected SqlIntervalType(SqlKeyword interval, Option<SqlIntervalQualifier> intervalQualifier, int __filler) : base(0)
        {
            this.Interval = interval;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// Performs the same keyword check as above but keeps the parsed source location by
        /// delegating to the location-aware protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlIntervalType(SqlKeyword interval, Option<SqlIntervalQualifier> intervalQualifier, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(interval) ? interval : null, intervalQualifier) { }
        [ExcludeFromCodeCoverage]
        protected SqlIntervalType(ref LocationInfo locationInfo, SqlKeyword interval, Option<SqlIntervalQualifier> intervalQualifier) : base(ref locationInfo, false)
        {
            this.Interval = interval;
            this.IntervalQualifier = intervalQualifier;
        }

        /// <summary>
        /// The remaining constructors assign neither member, so Interval stays null and the
        /// qualifier keeps its default value; the factory builds its error nodes through the text
        /// and location overloads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlIntervalType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalType(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlIntervalType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SqlIntervalType(PlainAtom node) : base(node) { }
        #region Properties

		[ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.IntervalType;

		/// <summary>
		/// Slot 0 maps to the keyword and slot 1 to the optional qualifier, matching a SlotCount of
		/// 2; any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Interval);
            if (index == 1) return IntervalQualifier.Fill(ref slot);

            throw new System.ArgumentException("Index out of bounds");
        }

		[ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        #endregion Properties

        #region Factory

		/// <summary>
		/// The factory is created on first access, cached in the static field, and reused by later
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
        public static Factory<SqlIntervalType, Builder> Factory => factory ?? (factory = new NodeFactory());
        private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlIntervalType, Builder>
        {
            /// <summary>
            /// Error nodes record only the failure location or the raw text and carry no interval
            /// members.
            /// </summary>
            protected override SqlIntervalType CreateErrorNode(ref LocationInfo location)
            {
                return new SqlIntervalType(ref location);
            }

            protected override SqlIntervalType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlIntervalType(text);
            }
            /// <summary>
            /// The builder is seeded from the node, so building it without changes goes through
            /// that node's Copy.
            /// </summary>
            public override Builder CreateBuilder(SqlIntervalType node)
            {
                return new Builder(node);
            }
        }

        #endregion Factory

        #region Serialization

        /// <summary>
        /// Returned as the serializer's Key, which tells this node's serializer apart from the
        /// other ISerializerDelegate exports.
        /// </summary>
        private const long uniqueKey = 639276723486539632L;

        /// <summary>
        /// Use this class by exporting it with MEF, in order to provide serialization support for this node.
        /// </summary>
		[ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlIntervalType>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The order written here, keyword then qualifier, must match the order CreateObject
            /// reads them back.
            /// </summary>
            protected override void WriteChildren(SqlIntervalType node, SerializerContext ctx)
            {
				ctx.Write(node.Interval);
				node.IntervalQualifier.Serialize(ctx);
            }

            protected override SqlIntervalType CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so a deserialized node carries no location
                // info.
                return new SqlIntervalType((SqlKeyword) ctx.Read(), Option<SqlIntervalQualifier>.Read(ctx), 0);
            }
        }

        #endregion Serialization

        #region Copy Method

        /// <summary>
        /// Creates a new node equal to this one but replacing all its children with new ones.
        /// The children of the new node are the same of this one unless a different value is provided.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlIntervalType Copy( Option<SqlIntervalQualifier>? intervalQualifier = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current qualifier, while an explicitly passed Option
            // replaces it, even one without a value. Interval is always carried over unchanged.
            var r = SqlEmit.Instance.CreateIntervalType(Interval, intervalQualifier.HasValue ? intervalQualifier.Value : IntervalQualifier);
            TrackCopy(r, trackerTokenSource);
            return r;
        }
        #endregion Copy Method

        #region Replace

		[ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes each child through the replacer context in slot order, then emits a fresh
            // node from the results.
            return SqlEmit.Instance.CreateIntervalType(
                ctx.Apply(Interval),
                ctx.Apply(IntervalQualifier)
            );
        }
        #endregion Replace

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlIntervalType>
		{
			/// <summary>
			/// Only the qualifier is preloaded, and only when present, so an absent qualifier
			/// leaves the member unset; the builder does not hold the keyword at all.
			/// </summary>
			public Builder(SqlIntervalType origin = null) : base(origin)
			{
				if(origin != null)
				{
					if (origin.IntervalQualifier.HasValue)
						this.intervalQualifier.Value = origin.IntervalQualifier.Value;
				}
			}
			
		
			public override int TypeId => SqlConstants.IntervalType;
			private Member<SqlIntervalQualifier> intervalQualifier;

			public SqlIntervalQualifier IntervalQualifier
			{ 
				get 
				{
					return intervalQualifier.Value;
				}
				set 
				{ 
					intervalQualifier.SetValue(value, this);
				}
			}

			public TBuilder GetIntervalQualifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIntervalQualifier
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Obtains a nested qualifier builder from the given factory and ties it to the
				// member, so BuildImpl later builds the qualifier from it.
				return ((IBaseBuilder)this).GetBuilder<SqlIntervalQualifier, TNode, TBuilder>(factory, ref intervalQualifier);
			}

			public void SetIntervalQualifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIntervalQualifier
			{
				intervalQualifier.SetBuilder((IAstBuilder<SqlIntervalQualifier>)builder, this);
			}

			public MemberProxy<SqlIntervalQualifier> GetIntervalQualifierSlot()
			{
				// Exposes the member by reference so a proxy can read or replace it from outside
				// the builder.
				return CreateMemberProxy<Builder, SqlIntervalQualifier>(this, builder => ref builder.intervalQualifier);
			}

			protected override SqlIntervalType BuildImpl()
			{
				// A nested builder takes precedence over a directly set value; with neither one,
				// the qualifier is null.
				var qualifier = ((IBuilder<SqlIntervalQualifier>)intervalQualifier.Builder)?.Build() ?? intervalQualifier.Value;
				// With an origin the result is a copy, so the origin's keyword is reused and the
				// qualifier is always replaced by the value built here.
				if (Origin != null)
				    return Origin.Copy( intervalQualifier : Option.New(qualifier), trackerTokenSource : CopyTrackerToken);

				try
				{
					// Without an origin the node is emitted from the qualifier and the builder's
					// comments alone.
					return SqlEmit.Instance.IntervalType(qualifier, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// Rethrows an ArgumentNullException from the emitter as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
        }
        #endregion Builder
    }
}
