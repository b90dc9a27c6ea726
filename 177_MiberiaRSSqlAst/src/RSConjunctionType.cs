/*
 * Defines the RSCompound node for the ConjunctionType rule, with three readonly children:
 * Conjunction, Type and AndOrKeyword. The internal constructors run MemberValidation first, so a
 * null child throws ArgumentNullException. The protected constructors assign members without
 * checks and are reached from the validating ones and from the serializer. GetSlot, Replace and
 * the serializer handle the children in the same order. Builder tracks only AndOrKeyword: with an
 * origin it builds through Copy, otherwise through RSEmit.Instance.ConjunctionType.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Represents the RSConjunctionType compound.
    /// </summary>
    /// <remarks>
    /// Grammar:
    ///  'ConjunctionType' ::= <Conjunction> <Type> <AndOrKeyword>?
    /// 
    /// </remarks>
    public class RSConjunctionType:RSCompound  {

        /// <summary>
        /// The name of the node <br/>
        /// Value: "ConjunctionType"
        /// </summary>
        public const string NodeName = "ConjunctionType";

        /// <summary>
        /// Returned by Serializer.Key; distinct from the keys used in the keyword node files.
        /// </summary>
        private const long uniqueKey = 639276723832729024L;

        /// <summary>
        ///  The <Conjunction> member of <see cref="RSConjunctionType"/>.
        /// </summary>
        public readonly RSKeyword Conjunction;

        /// <summary>
        ///  The <Type> member of <see cref="RSConjunctionType"/>.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Type;

        /// <summary>
        ///  The <AndOrKeyword> member of <see cref="RSConjunctionType"/>.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlAndOrKeyword AndOrKeyword;


        /// <summary>
        /// Create a new valid node.
        /// </summary>
        /// <param name="conjunction">
        /// <see cref="RSKeyword"/><br/>
        /// The <Conjunction> member of <see cref="RSConjunctionType"/>.
        /// </param>
        /// <param name="type">
        /// <see cref="Miberia.AnsiSql.AST.SqlKeyword"/><br/>
        /// The <Type> member of <see cref="RSConjunctionType"/>.
        /// </param>
        /// <param name="andOrKeyword">
        /// <see cref="Miberia.AnsiSql.AST.SqlAndOrKeyword"/><br/>
        /// The <AndOrKeyword> member of <see cref="RSConjunctionType"/>.
        /// </param>
        /// <remarks>
        ///  System.ArgumentNullException will be thrown if any parameter is null.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal RSConjunctionType(RSKeyword conjunction, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword) : this(MemberValidation(conjunction, type, andOrKeyword) ? conjunction: null, type, andOrKeyword, 0){}


        /// <summary>
        /// Checks the members in declaration order and names only the first null one. For example,
        /// a non-null conjunction with a null type throws with parameter name "Type" and never
        /// checks andOrKeyword. It returns true rather than void so constructor initializers can
        /// call it inside a conditional expression; because it either throws or returns true, that
        /// expression's null branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(RSKeyword conjunction, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword)
        {
            string nullableParam = conjunction is null? "Conjunction": type is null? "Type": andOrKeyword is null? "AndOrKeyword": null;
            if (nullableParam != null) {throw new ArgumentNullException(nullableParam, "RSConjunctionType must not contain null members.");}
            return true;
        }


        /// <summary>
        /// Assigns the children with no null check. __filler only sets this overload apart from the
        /// validating internal one, which forwards here, and Serializer.CreateObject passes 0
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected RSConjunctionType(RSKeyword conjunction, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword, int __filler) : base(0)
        {
            this.Conjunction = conjunction;
            this.Type = type;
            this.AndOrKeyword = andOrKeyword;
        }


        /// <summary>
        /// Validates like the three-argument constructor, then forwards the location to the
        /// protected constructor below, which hands it to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal RSConjunctionType(RSKeyword conjunction, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(conjunction, type, andOrKeyword) ? conjunction : null, type, andOrKeyword){}

        [ExcludeFromCodeCoverage]
        protected RSConjunctionType(ref LocationInfo locationInfo, RSKeyword conjunction, Miberia.AnsiSql.AST.SqlKeyword type, Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword) : base(ref locationInfo)
        {
            this.Conjunction = conjunction;
            this.Type = type;
            this.AndOrKeyword = andOrKeyword;
        }


        [ExcludeFromCodeCoverage]
        protected RSConjunctionType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        { 
        }

        /// <summary>
        /// NodeFactory uses this for error nodes built from raw text; no child field is set, so all
        /// three stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSConjunctionType(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>
        /// Passes isError as true to the base; NodeFactory.CreateErrorNode(ref LocationInfo) uses
        /// this overload, and the children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal RSConjunctionType(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }


        [ExcludeFromCodeCoverage]
        protected RSConjunctionType(PlainAtom node) : base(node) { }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ConjunctionType; } }

        /// <summary>
        /// Exposes the children by position: 0 Conjunction, 1 Type, 2 AndOrKeyword, matching the
        /// grammar. Any other index, including 3, throws ArgumentException, so SlotCount must
        /// change with these cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Conjunction);
                case 1: return slot.Fill(this.Type);
                case 2: return slot.Fill(this.AndOrKeyword);

                default:throw new ArgumentException("Index out of bounds");
            }
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSConjunctionType, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Copy an existing node
        /// </summary>
        /// <returns>A copy of the current RSConjunctionType</returns>
        [ExcludeFromCodeCoverage]
        public RSConjunctionType Copy(Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword = null,ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only AndOrKeyword can be swapped: passing null keeps the current value, so a copy
            // can never drop it. Conjunction and Type are passed on unchanged, and TrackCopy then
            // links the clone to this node through trackerTokenSource.
            var cloned = RSEmit.Instance.CreateConjunctionType(this.Conjunction, this.Type, andOrKeyword == null ? AndOrKeyword : andOrKeyword);
            this.TrackCopy(cloned, trackerTokenSource);
            return cloned;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to each child in slot order and builds the result
            // through the same RSEmit method that Copy uses.
            return RSEmit.Instance.CreateConjunctionType(ctx.Apply(this.Conjunction), ctx.Apply(this.Type), ctx.Apply(this.AndOrKeyword));
        }

        #region Node Factory

        [ExcludeFromCodeCoverage]
        private class NodeFactory:Factory<RSConjunctionType, Builder>
        {

            protected override RSConjunctionType CreateErrorNode(ref LocationInfo location)
            {
                return new RSConjunctionType(ref location);
            }

            protected override RSConjunctionType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSConjunctionType(text);
            }
            public override Builder CreateBuilder(RSConjunctionType node)
            {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSConjunctionType>
        {
            public override long Key{get { return uniqueKey; }}

            /// <summary>
            /// Writes the children in slot order; CreateObject reads them back in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(RSConjunctionType node, SerializerContext ctx)
            {
                ctx.Write(node.Conjunction);
                ctx.Write(node.Type);
                ctx.Write(node.AndOrKeyword);
            }


            protected override RSConjunctionType CreateObject(SerializerContext ctx)
            {
                // Uses the __filler constructor, so deserialized children skip MemberValidation. A
                // child of the wrong type makes the direct cast throw InvalidCastException.
                return new RSConjunctionType((RSKeyword)ctx.Read()!,(Miberia.AnsiSql.AST.SqlKeyword)ctx.Read()!,(Miberia.AnsiSql.AST.SqlAndOrKeyword)ctx.Read()!, 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// Provides a way to construct an <see cref="RSConjunctionType"/> node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<RSConjunctionType>
        {
            /// <summary>
            /// Creates an <see cref="Builder"/> instance using an origin instance.
            /// </summary>
            public Builder(RSConjunctionType? origin = null) : base(origin)
            {

                // Only AndOrKeyword is taken from the origin; Conjunction and Type have no builder
                // property.
                if (this.Origin is not null)
                {
                    this.andOrKeyword = origin.AndOrKeyword;
                }
            }


            #region IAstBuilder Implementation
            public override int TypeId { get { return RSConstants.ConjunctionType; } }
            #endregion

            #region Property Accessors
            private Miberia.AnsiSql.AST.SqlAndOrKeyword andOrKeyword;
            /// <summary>
            /// Null is rejected only when there is no origin. With an origin, null is stored and
            /// later passed to Copy, which then keeps the origin's AndOrKeyword. Every accepted set
            /// calls SetModified.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlAndOrKeyword AndOrKeyword { get{ return andOrKeyword; } set { if (this.Origin is null && value is null) { throw new ArgumentNullException(nameof(value), "AndOrKeyword value can't be null.");} andOrKeyword = value; this.SetModified(); }}
            #endregion


            /// <summary>
            /// Creates the construct RSConjunctionType node with the provided arguments.
            /// </summary>
            protected override RSConjunctionType BuildImpl()
            {
                // With an origin, the node is rebuilt through Copy, carrying CopyTrackerToken;
                // without one, the RSEmit method receives only andOrKeyword and Comments.
                if (this.Origin is not null)
                {
                    return this.Origin.Copy(andOrKeyword, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return RSEmit.Instance.ConjunctionType(andOrKeyword, Comments);
                    }
                    catch (ArgumentNullException argumentNullException)
                    {
                        // Rethrows any null-argument failure from the RSEmit call as the exception
                        // built by GetMissingMemberException.
                        throw GetMissingMemberException(argumentNullException);
                    }
                }
            }
        }
        #endregion
    }
	
}
