/*
 * Models the STATEMENTINDEPENDENCE statement as an AST node with four children: an optional point
 * operator, an optional SET keyword, the required STATEMENTINDEPENDENCE keyword and an optional
 * ON/OFF keyword. The three optional parts live in the TdsStatWithOnOrOFF base, and the internal
 * constructors check only the required keyword. Optional tokens are edited through nullable flags:
 * in both Copy and the Builder, null keeps the current token, true puts in a newly created token
 * and false removes it. The base-class copy hooks all route to Copy. The four children are exposed
 * as slots in token order, rebuilt by Replace and serialized in one fixed order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using NOps = System.UInt32;
using NQty = System.UInt64;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false)]
    [GrammarElement("STATEMENTINDEPENDENCE", true, false)]
    public class TdsStatementIndependence : TdsStatWithOnOrOFF
        , ITdsScriptTopLevelStatement
    {
        /// <summary>
        /// BTEQ ELEMENT: <GrammarElement>STATEMENTINDEPENDENCE</GrammarElement>
        /// </summary>
        [After("Set")]
        public readonly TdsKeyword StatementIndependence;


        #region Class members

        public const string NodeName = "StatementIndependence";

        private const long uniqueKey = 639276723738795184L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword statementIndependence)
        {
            // Only the required keyword is checked; any of the three Option parts may be empty.
            if (statementIndependence is null) throw new ArgumentNullException(NodeName, "TdsStatementIndependence must not contain null members.");
            return true;
        }
        #endregion

        /// <summary>
        /// Validation runs in the initializer, before the chained constructor runs; the ternary
        /// always yields point because MemberValidation throws instead of returning false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsStatementIndependence(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword statementIndependence, Option<TdsKeyword> onOrOff) : this(MemberValidation(statementIndependence) ? point : default, set, statementIndependence, onOrOff, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdsStatementIndependence(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword statementIndependence, Option<TdsKeyword> onOrOff, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(statementIndependence) ? point : default, set, statementIndependence, onOrOff) { }

        /// <summary>
        /// Passes the optional parts to the base constructor and keeps the keyword here; the filler
        /// int is ignored. Serializer.CreateObject uses this overload, so it bypasses validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsStatementIndependence(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword statementIndependence, Option<TdsKeyword> onOrOff, int __filler) : base(point, set, onOrOff, 0)
        {
            this.StatementIndependence = statementIndependence;
        }

        [ExcludeFromCodeCoverage]
        protected TdsStatementIndependence(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword statementIndependence, Option<TdsKeyword> onOrOff) : base(ref locationInfo, point, set, onOrOff)
        {
            this.StatementIndependence = statementIndependence;
        }

        [ExcludeFromCodeCoverage]
        protected TdsStatementIndependence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsStatementIndependence(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node: passes isError true and leaves every child unset;
        /// NodeFactory.CreateErrorNode(location) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsStatementIndependence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsStatementIndependence(PlainAtom node) : base(node)
        {
        }

        #region Ast Overrides

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.StatementIndependence; } }

        /// <summary>
        /// Slots follow token order (Point, Set, StatementIndependence, OnOrOff), matching
        /// SlotCount 4. The required keyword fills its slot directly, while each Option fills the
        /// slot through its own Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return this.Point.Fill(ref slot);
                case 1: return this.Set.Fill(ref slot);
                case 2: return slot.Fill(this.StatementIndependence);
                case 3: return this.OnOrOff.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
		}

        [ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 4; }
        }
        #endregion

        #region Node Factory

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdsStatementIndependence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Base-class copy hooks; each one forwards to Copy. Any part a hook does not take stays
        /// null, which Copy treats as keep.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override TdsStatWithOnOrOFF CopyStatWithOnOrOFF(bool? point, bool? set, bool? onOrOff, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point:point, @set:set, onOrOff:onOrOff, trackerTokenSource:trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point:point, @set:set, trackerTokenSource:trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(point:point,  trackerTokenSource:trackerTokenSource);
        }

        /// <summary>
        /// Each flag maps to an option: null keeps this node's token, true inserts a freshly
        /// created token, and false empties the part. The readonly keyword is always carried over
        /// unchanged. Example: on a node with point and SET present, Copy(point: false) drops the
        /// point, keeps SET and leaves OnOrOff as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsStatementIndependence Copy(bool? point = default, bool? set = default, bool? onOrOff = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var pointOption = point.HasValue
				? (point.Value
					? (Option<TdsOperator>)(TdsOperator)Operator.Point
					: (Option<TdsOperator>)Option.Empty)
				: this.Point;
			var setOption = set.HasValue
				? (set.Value
					? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set
					: (Option<TdsKeyword>)Option.Empty)
				: this.Set;
			// When onOrOff is true, the token comes from Keyword.OnOrOff, the same for every copy.
			var onOrOffOption = onOrOff.HasValue
				? (onOrOff.Value
					? (Option<TdsKeyword>)(TdsKeyword)Keyword.OnOrOff
					: (Option<TdsKeyword>)Option.Empty)
				: this.OnOrOff;
			
            var copy = TdsEmit.Instance.CreateStatementIndependence(point: pointOption, set: setOption, statementIndependence: this.StatementIndependence, onOrOff: onOrOffOption);
            // Registers the copy against this node through TrackCopy before it is returned.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four children passes through the replacer context before the new node is
            // created.
            return TdsEmit.Instance.CreateStatementIndependence(point: ctx.Apply(this.Point), set: ctx.Apply(this.Set), statementIndependence: ctx.Apply(this.StatementIndependence), onOrOff: ctx.Apply(this.OnOrOff));
        }

        [ExcludeFromCodeCoverage]
        private sealed class NodeFactory : Factory<TdsStatementIndependence, Builder>
        {
            protected override TdsStatementIndependence CreateErrorNode(ref LocationInfo location)
            {
                return new TdsStatementIndependence(ref location);
            }

            protected override TdsStatementIndependence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsStatementIndependence(text);
            }
            public override Builder CreateBuilder(TdsStatementIndependence node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsStatementIndependence>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the argument order in CreateObject.
            /// </summary>
            protected override void WriteChildren(TdsStatementIndependence node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.StatementIndependence);
                node.OnOrOff.Serialize(ctx);
            }

            protected override TdsStatementIndependence CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the four reads happen in the order
                // WriteChildren wrote them.
                return new TdsStatementIndependence(Option<TdsOperator>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword) ctx.Read(), Option<TdsKeyword>.Read(ctx), 0);
            }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsStatementIndependence>
        {
            /// <summary>
            /// A present option is recorded as true and an absent one stays null. Building from an
            /// unchanged origin therefore passes true for the present parts, and Copy puts freshly
            /// created tokens in their place; absent parts are kept as empty.
            /// </summary>
            public Builder(TdsStatementIndependence origin = null)
                : base(origin)
            {
                if (origin is object)
                {
                	if (origin.Point.HasValue)
                		this.point = origin.Point.HasValue;
                	if (origin.Set.HasValue)
                		this.set = origin.Set.HasValue;
                	if (origin.OnOrOff.HasValue)
                		this.onOrOff = origin.OnOrOff.HasValue;
                    
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.StatementIndependence; }
            }


            /// <summary>
            /// These flags carry the same meaning as in Copy: null keep, true add, false remove.
            /// </summary>
            private bool? point;
            private bool? set;
            private bool? onOrOff;

            /// <summary>
            /// The setters only record the flag and mark the builder modified; nothing is validated
            /// here.
            /// </summary>
            public bool? Point
            {
                get { return this.point; }
                set
                {
                    this.point = value;
                    this.SetModified();
                }
            }
            public bool? Set
            {
                get { return this.set; }
                set
                {
                    this.set = value;
                    this.SetModified();
                }
            }
            public bool? OnOrOff
            {
                get { return this.onOrOff; }
                set
                {
                    this.onOrOff = value;
                    this.SetModified();
                }
            }


            /// <summary>
            /// The builder has no field for the required keyword; when there is an origin, Copy
            /// takes the keyword from it.
            /// </summary>
            protected override TdsStatementIndependence BuildImpl()
            {
                if (this.Origin is object)
                {
                    var originalNode = this.Origin;
                    return originalNode.Copy(point:this.point, set:this.set, onOrOff:this.onOrOff, trackerTokenSource: this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emit factory builds the node from the flags and
                        // the builder's Comments; an ArgumentNullException is rethrown as the
                        // builder's missing-member exception.
                        return TdsEmit.Instance.StatementIndependence(
                            point:this.point, set:this.set, onOrOff:this.onOrOff                            , this.Comments
                            );
                    }
                    catch (ArgumentNullException ex) { throw this.GetMissingMemberException(ex); }
                }
            }
        }
    }
}
