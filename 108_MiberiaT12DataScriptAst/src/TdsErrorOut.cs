/*
 * Represents an ERROROUT statement as an immutable syntax node with an optional leading point
 * operator, an optional SET keyword, the required ERROROUT keyword and an optional parameter
 * keyword. The validating constructors reject a null ERROROUT keyword before chaining to the
 * storing constructors. The same four children are exposed in one fixed order through GetSlot,
 * written and read back by the nested Serializer, and rebuilt by Replace. Changes go through
 * Builder, which keeps only present-or-absent flags for the optional parts. Over an existing node,
 * Builder turns those flags into a Copy call in which a null flag keeps the current child.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.T12Data.Script.Ast
{
    [Category("BTEQ", true, false), GrammarElement("ERROROUT", true, false)]
	public class TdsErrorOut : TdsStatWithSet, IBteqAst
	{
        /// <summary>
        /// Required keyword, assigned on every storing path; the error-node constructors leave it
        /// unassigned.
        /// </summary>
        public readonly TdsKeyword ErrorOut;
        /// <summary>
        /// Optional trailing keyword; Copy and Builder treat it as a flag, filling it with
        /// Keyword.ErrorOutParameter or emptying it.
        /// </summary>
        public readonly Option<TdsKeyword> ErrorOutParameter;
    
		#region Static members
        public const string NodeName = "ErrorOut";

        /// <summary>
        /// Returned as the nested Serializer's Key to tag this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723738534439L;

        /// <summary>
        /// Throws ArgumentNullException, with NodeName as the parameter name, when errorOut is
        /// null; otherwise returns true so it can sit inside a constructor-chaining expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword errorOut)
        {
            string name = errorOut == null ? NodeName : null;

            if (name != null)
                throw new System.ArgumentNullException(name, "TdsErrorOut must not contain null members.");

            return true;

        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErrorOut(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOut, Option<TdsKeyword> errorOutParameter) : this(MemberValidation(errorOut) ? point : default, set, errorOut, errorOutParameter, 0) { }

        /// <summary>
        /// Same validation step, but chains to the overload that hands locationInfo to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdsErrorOut(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOut, Option<TdsKeyword> errorOutParameter, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(errorOut) ? point : default, set, errorOut, errorOutParameter) { }

        /// <summary>
        /// Stores the children without checks; __filler only makes this signature distinct. The
        /// serializer calls it directly, so deserialized nodes are not run through
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsErrorOut(Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOut, Option<TdsKeyword> errorOutParameter, int __filler) : 
            base(point, set, 0)
        {
            this.ErrorOut = errorOut;
            this.ErrorOutParameter = errorOutParameter;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsErrorOut(ref LocationInfo locationInfo, Option<TdsOperator> point, Option<TdsKeyword> set, TdsKeyword errorOut, Option<TdsKeyword> errorOutParameter):
            base(ref locationInfo,
                 point, set
        )
        {
            this.ErrorOut = errorOut;
            this.ErrorOutParameter = errorOutParameter;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsErrorOut(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds an error node from raw atoms; NodeFactory.CreateErrorNode uses it, and no child
        /// field is assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsErrorOut(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true for the base's error flag; child
        /// fields stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdsErrorOut(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdsErrorOut(PlainAtom node) : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.ErrorOut;
    
        /// <summary>
        /// Exposes children by position: 0 point, 1 SET, 2 ERROROUT, 3 parameter, matching
        /// SlotCount and the serializer's write order. The optional children go through Option.Fill
        /// instead of slot.Fill, and any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return this.Point.Fill(ref slot);
                case 1:
                    return this.Set.Fill(ref slot);
                case 2:
                    return slot.Fill(this.ErrorOut);
                case 3:
                    return this.ErrorOutParameter.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        private static NodeFactory factory;

        /// <summary>
        /// Created on first access and cached in factory afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdsErrorOut, Builder> Factory => factory ?? (factory = new NodeFactory());

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsErrorOut, TdsErrorOut.Builder>
        {
            protected override TdsErrorOut CreateErrorNode(ref LocationInfo location)
            {
                return new TdsErrorOut(ref location);
            }

            protected override TdsErrorOut CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsErrorOut(text);
            }

            public override Builder CreateBuilder(TdsErrorOut node) => new Builder(node);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithSet CopyStatWithSet(bool? point, bool? set, ICopyTrackerTokenSource trackerTokenSource)
        {
            bool? point2 = point;
            bool? set2 = set;
            bool? errorOutParameter = default(bool?);
            ICopyTrackerTokenSource trackerTokenSource2 = trackerTokenSource;
            return Copy(point2, set2, errorOutParameter, trackerTokenSource2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
        {
            bool? point2 = point;
            bool? set = default(bool?);
            bool? errorOutParameter = default(bool?);
            ICopyTrackerTokenSource trackerTokenSource2 = trackerTokenSource;
            return Copy(point2, set, errorOutParameter, trackerTokenSource2);
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdsErrorOut>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the four children in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(TdsErrorOut node, SerializerContext ctx)
            {
                node.Point.Serialize(ctx);
                node.Set.Serialize(ctx);
                ctx.Write(node.ErrorOut);
                node.ErrorOutParameter.Serialize(ctx);
            }

            protected override TdsErrorOut CreateObject(SerializerContext ctx) 
            {
                var Point = Option<TdsOperator>.Read(ctx);
                var Set = Option<TdsKeyword>.Read(ctx);
                // The cast relies on WriteChildren having written ErrorOut third.
                TdsKeyword ErrorOut = (TdsKeyword)ctx.Read();
                var ErrorOutParameter = Option<TdsKeyword>.Read(ctx);
                return new TdsErrorOut(Point, Set, ErrorOut, ErrorOutParameter, 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsErrorOut>
        {
            /// <summary>
            /// Tri-state flags: null keeps the child, true asks for the fixed token, false removes
            /// it.
            /// </summary>
            private bool? point;
            private bool? set;
            private bool? errorOutParameter;

            public Builder(TdsErrorOut origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present child sets its flag, to true; an absent one leaves it null
                    // rather than false, and since Copy treats null as keep, an unmodified builder
                    // reproduces the origin's children.
                    if (origin.Point.HasValue)
                        this.point = origin.Point.HasValue;
                    if (origin.Set.HasValue)
                        this.set = origin.Set.HasValue;
                    if (origin.ErrorOutParameter.HasValue)
                        this.errorOutParameter = origin.ErrorOutParameter.HasValue;
                }
            }

            public override int TypeId => TdsConstants.ErrorOut;
            
            public bool? Point
            {
                get => this.point; 
                set
                {
                    this.point = value;
                    SetModified(); } }
            public bool? Set
            {
                get => this.set; 
                set
                {
                    this.set = value;
                    SetModified(); } }
            public bool? ErrorOutParameter
            {
                get => this.errorOutParameter; 
                set
                {
                    this.errorOutParameter = value;
                    SetModified(); } }
    
            protected override TdsErrorOut BuildImpl()
            {
                // With an origin, the flags go to Copy, which always carries over the origin's
                // ERROROUT keyword.
                if (this.Origin != null)
                    return this.Origin.Copy(this.point, this.set, this.errorOutParameter, CopyTrackerToken);
                    
                try 
                {
                    // Without an origin, TdsEmit builds a fresh node from the flags and the
                    // builder's comments; an ArgumentNullException from it is rethrown through
                    // GetMissingMemberException.
                    return TdsEmit.Instance.ErrorOut(this.point, this.set, this.errorOutParameter, this.Comments);
                }
    	        catch (ArgumentNullException ex) 
                {
                    throw this.GetMissingMemberException(ex);
    	        }
            }
        }
		#region Overrides
        #region Copy
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdsErrorOut Copy(
            bool? point = default(bool?),
            bool? set = default(bool?),
            bool? errorOutParameter = default(bool?),
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            // Each flag resolves per child: null keeps the existing child, true puts in the fixed
            // operator or keyword, false empties it. Example: Copy(set: false) on a node with SET
            // gives a node with the same point and parameter but no SET.
            TdsErrorOut result = TdsEmit.Instance.CreateErrorOut(
                point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : this.Point,
                set.HasValue ? (set.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Set : (Option<TdsKeyword>)Option.Empty) : this.Set,
                this.ErrorOut,
                errorOutParameter.HasValue ? (errorOutParameter.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.ErrorOutParameter : (Option<TdsKeyword>)Option.Empty) : this.ErrorOutParameter
                );
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through ctx.Apply in slot order and builds a new node from the
            // results.
            return TdsEmit.Instance.CreateErrorOut(
				ctx.Apply(this.Point),
				ctx.Apply(this.Set),
				ctx.Apply(this.ErrorOut),
				ctx.Apply(this.ErrorOutParameter)
			);
        }
		#endregion
    }
}
