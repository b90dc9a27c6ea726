/*
 * Defines an immutable syntax-tree node with two required children, an action time and a
 * timing-point option, together with its factory, serializer and mutable builder. The internal
 * constructors validate both children before the protected ones assign them. The error
 * constructors leave the children unset. Tree walkers reach the children through GetSlot in a
 * fixed order, ActionTime at 0 and TimingOption at 1, and the serializer writes and reads them in
 * that same order. Copy and Replace never mutate this node; they build a new one through
 * OraEmit.Instance.CreateTimingPoint. The Builder either copies its origin or creates a fresh node
 * through OraEmit.Instance.TimingPoint.
 */
using System;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Represents a TimingPoint built using <see cref="OraEmit.TimingPoint"/>
    /// </summary>
    public class OraTimingPoint : OraCompound
    {
        /// <summary>
        /// Represents the name for the specific instance of <see cref="OraTimingPoint"/>
        /// </summary>
        public new const string NodeName = "TimingPoint";

        /// <summary>
        /// Gets the ActionTime of this OraTimingPoint
        /// </summary>
        public readonly SqlActionTime ActionTime;
        /// <summary>
        /// Gets the TimingOption of this OraTimingPoint
        /// </summary>
        public readonly IOraTimingPointOption TimingOption;

        /// <summary>
        /// Validation runs inside the chaining argument, so it throws before anything is assigned.
        /// When it returns true, actionTime passes through unchanged. The trailing default fills
        /// the int parameter that selects the unchecked protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTimingPoint(/*<<ctorTypes*/SqlActionTime actionTime, IOraTimingPointOption timingOption/*ctorTypes>>*/)
        : this(MemberValidation(actionTime, timingOption)? actionTime : default /*<<args*/,timingOption /*args>>*/, default)
        {
        }

        /// <summary>
        /// Validates that the <paramref name="actionTime"/>, <paramref name="timingOption"/> arguments are valid AST children
        /// </summary> 
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(/*<<ctorTypes*/SqlActionTime actionTime, IOraTimingPointOption timingOption/*ctorTypes>>*/)
        {
            // Note: This validation is defined to throw an ArgumentException when one of the AST children are null.
            string paramName = /*<<nullPropertyValidation*/actionTime == null? "ActionTime" : timingOption == null? "TimingOption" : null/*nullPropertyValidation>>*/ ;
            // If both arguments are null, the nested conditional picks "ActionTime", so only the
            // first missing member is named in the exception.
            if (paramName != null) throw new ArgumentNullException(paramName, "OraTimingPoint must not contain null members.");
            // The method returns true only so it can serve as a condition inside constructor
            // initializers; every failing case throws instead.
            return true;
        }

        /// <summary>
        /// The int parameter only distinguishes this unchecked overload from the validating
        /// internal one with the same first two parameter types. It passes 0 to the base
        /// constructor and assigns both children without null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPoint(/*<<ctorTypes*/SqlActionTime actionTime, IOraTimingPointOption timingOption/*ctorTypes>>*/, int __filler) : base(0)
        {
            /*<<setters*/ActionTime/*setters>>*/ = /*<<setters*/actionTime/*setters>>*/;
            /*<<setters*/TimingOption/*setters>>*/ = /*<<setters*/timingOption/*setters>>*/;
        }

        /// <summary>
        /// Uses the same validation as the first constructor but keeps the supplied source
        /// location, forwarding to the location-based protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraTimingPoint(/*<<ctorTypes*/SqlActionTime actionTime, IOraTimingPointOption timingOption/*ctorTypes>>*/, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(actionTime, timingOption)? actionTime : default /*<<args*/,timingOption /*args>>*/ )
        {
        }

        /// <summary>
        /// Passes false as the error flag, marking a well-formed node; the location-only error
        /// constructor below passes true instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPoint(ref LocationInfo locationInfo, /*<<ctorTypes*/SqlActionTime actionTime, IOraTimingPointOption timingOption/*ctorTypes>>*/) : base(ref locationInfo, false)
        {
           /*<<setters*/ActionTime/*setters>>*/ = /*<<setters*/actionTime/*setters>>*/;
           /*<<setters*/TimingOption/*setters>>*/ = /*<<setters*/timingOption/*setters>>*/;
        }

        /// <summary>
        /// Lets subclasses set the error flag themselves; ActionTime and TimingOption stay null
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTimingPoint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>
        /// These error constructors are used by NodeFactory. This one keeps raw atom text, while
        /// the next keeps only a location and sets the error flag; both leave the children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTimingPoint(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraTimingPoint(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraTimingPoint(PlainAtom node) : base(node) { }



        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TimingPoint;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The counter increments after each comparison, so index 0 maps to ActionTime and 1 to
            // TimingOption. Any other index, including a negative one, throws; this order must
            // match SlotCount and the serializer.
            int __ = 0;
            if (index == __++) return slot.Fill(ActionTime);
            if (index == __++) return slot.Fill(TimingOption);
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of Fill cases in GetSlot above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Creates the factory on first access and returns the stored instance on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraTimingPoint, Builder> Factory => factory ?? (factory = new NodeFactory());

        static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraTimingPoint, Builder>
        {
            /// <summary>
            /// Error nodes created here carry a location but no children, so consumers must expect
            /// null ActionTime and TimingOption on them.
            /// </summary>
            protected override OraTimingPoint CreateErrorNode(ref LocationInfo location)
            {
                return new OraTimingPoint(ref location);
            }
            protected override OraTimingPoint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTimingPoint(text);
            }
            /// <summary>
            /// The returned builder starts from the given node's children, as set up in the Builder
            /// constructor.
            /// </summary>
            public override Builder CreateBuilder(OraTimingPoint node)
            {
                return new Builder(node);
            }
        }

        const long uniqueKey = 639276723778968894L;
        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can discover this
        /// serializer; Key returns uniqueKey to identify the node type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal new class Serializer : Compound.CompoundSerializer<OraTimingPoint>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order, and CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(OraTimingPoint node, SerializerContext ctx)
            {
                ctx.Write(node.ActionTime);
                ctx.Write(node.TimingOption);
            }

            protected override OraTimingPoint CreateObject(SerializerContext ctx)
            {
                // Reads the two children in write order and uses the unchecked constructor (the
                // trailing 0), so the null validation is skipped.
                return new OraTimingPoint((SqlActionTime)ctx.Read(), (IOraTimingPointOption)ctx.Read(), 0);
            }
        }



        /// <summary>
        /// A null argument means keep the current child, so Copy cannot set a child to null. The
        /// new node comes from CreateTimingPoint, and TrackCopy records its link to this node using
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTimingPoint Copy(/*<<paramCandidate*/SqlActionTime actionTime = null/*paramCandidate>>*/, /*<<paramCandidate*/IOraTimingPointOption timingOption = null/*paramCandidate>>*/, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = OraEmit.Instance.CreateTimingPoint(/*<<paramRefs*/actionTime ?? ActionTime/*paramRefs>>*/, /*<<paramRefs*/timingOption ?? TimingOption/*paramRefs>>*/);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply before a new node is created from the results.
            return OraEmit.Instance.CreateTimingPoint(/*<<replaceApply*/ctx.Apply(ActionTime)/*replaceApply>>*/,/*<<replaceApply*/ctx.Apply(TimingOption)/*replaceApply>>*/);
        }
        


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTimingPoint>
        {
            /// <summary>
            /// Each Member holds either a direct value or a nested builder set through the
            /// Set...Builder methods.
            /// </summary>
            private Member<SqlActionTime> actionTime;
            private Member<IOraTimingPointOption> timingOption;

            public Builder(OraTimingPoint origin = null) : base(origin)
            {
                // With an origin, both members start from its children, so a build that changes
                // only one member keeps the other.
                if (origin != null)
                {
                    /*<<builderInit*/actionTime.Value = origin.ActionTime;/*builderInit>>*/
                    /*<<builderInit*/timingOption.Value = origin.TimingOption;/*builderInit>>*/
                }
            }

            /* Properties */
            public override int TypeId => OraConstants.TimingPoint;
            /// <summary>
            /// The setter rejects null immediately rather than waiting until build time; passing
            /// this lets the member link itself to this builder.
            /// </summary>
            public SqlActionTime ActionTime { get => actionTime.Value; set { actionTime.SetValue(value ?? throw new ArgumentNullException("value", "ActionTime value can't be null."), this); } }
            public TBuilder GetActionTimeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlActionTime where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref actionTime);
            public void SetActionTimeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlActionTime => actionTime.SetBuilder(builder, this);
            public MemberProxy<SqlActionTime> GetActionTimeSlot()
            {
                // The accessor returns the field by reference, so the proxy reads and writes this
                // builder's own member.
                return CreateMemberProxy(this, new MemberAccessor<SqlActionTime, Builder>((Builder builder) => ref builder.actionTime));
            }
            public IOraTimingPointOption TimingOption { get => timingOption.Value; set { timingOption.SetValue(value ?? throw new ArgumentNullException("value", "TimingOption value can't be null."), this); } }
            public TBuilder GetTimingOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, IOraTimingPointOption where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref timingOption);
            public void SetTimingOptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IOraTimingPointOption => timingOption.SetBuilder(builder, this);
            public MemberProxy<IOraTimingPointOption> GetTimingOptionSlot()
            {
                return CreateMemberProxy(this, new MemberAccessor<IOraTimingPointOption, Builder>((Builder builder) => ref builder.timingOption));
            }

            protected override OraTimingPoint BuildImpl()
            {
                // A builder with an origin goes through Copy, which passes CopyTrackerToken so the
                // result stays linked to the node it came from.
                if (Origin != null)
                {
                    return Origin.Copy(actionTime.GetValue(), timingOption.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.TimingPoint(actionTime.GetValue(), timingOption.GetValue());
                }
                catch(ArgumentNullException ex)
                {
                    // A null member surfaces as ArgumentNullException from the validating path and
                    // is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }


}
