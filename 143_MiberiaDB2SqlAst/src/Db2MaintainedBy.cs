/*
 * Db2MaintainedBy is an immutable syntax-tree node for a three-part construct: a MAINTAINED
 * keyword, a By keyword and a keyword node whose kind is a MaintainedByKeyword value. The internal
 * constructors null-check all three children before chaining to protected constructors that store
 * them, and other constructors build error nodes. GetSlot exposes the children by index 0 to 2,
 * and Copy and Replace rebuild the node through Db2Emit.Instance. Serializer writes the children
 * in slot order and reads them back in that order. Builder holds only the enum kind and turns it
 * back into a keyword node when building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.DB2.Sql.Ast
{
    public class Db2MaintainedBy : Db2Compound
    {
        public readonly Db2Keyword MAINTAINED;
        public readonly SqlKeyword By;
        public readonly Db2MaintainedByKeyword Keyword;
        public const string NodeName = "MaintainedBy";
        /// <summary>
        /// The validation call in the initializer throws before any base constructor runs; on
        /// success the conditional always passes mAINTAINED through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MaintainedBy(Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword)
        : this(MemberValidation(mAINTAINED, by, keyword) ? mAINTAINED : null, by, keyword, 0)
        {    }
        /// <summary>
        /// Members are checked in the order MAINTAINED, By, Keyword, and only the first null one is
        /// named; if By and Keyword are both null, the exception names "By".
        /// </summary>
        [ExcludeFromCodeCoverage]
         static bool MemberValidation(Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword)
        {
            String NullMemberName = 
                (mAINTAINED == null) ? "MAINTAINED" :
                (by == null) ? "By" :
                (keyword == null) ? "Keyword" : null;
            
            if (NullMemberName != null) 
                throw new ArgumentNullException(NullMemberName, "Db2MaintainedBy must not contain null members.");
                
            return true; 
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one;
        /// deserialization uses it, so no null check is made there.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2MaintainedBy(Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword, int __filler) : base(0)
        {
            this.MAINTAINED = mAINTAINED;
            this.By = by;
            this.Keyword = keyword;
        }
        /// <summary>
        /// Same null check as the first internal constructor, with the caller's LocationInfo passed
        /// by reference to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2MaintainedBy(Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(mAINTAINED, by, keyword) ? mAINTAINED : null, by, keyword)
        {    }
        [ExcludeFromCodeCoverage]
        protected Db2MaintainedBy(ref LocationInfo locationInfo, Db2Keyword mAINTAINED, SqlKeyword by, Db2MaintainedByKeyword keyword)
        : base(ref locationInfo, false)
        {
            this.MAINTAINED = mAINTAINED;
            this.By = by;
            this.Keyword = keyword;
        }
        [ExcludeFromCodeCoverage]
        protected Db2MaintainedBy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {    }

        /// <summary>
        /// Builds an error node from raw text, leaving all three child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2MaintainedBy(Sequence<PlainAtom> text)
        : base(text)    {    }

        [ExcludeFromCodeCoverage]
        protected internal Db2MaintainedBy(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2MaintainedBy(PlainAtom node)
        : base(node)    {    }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.MaintainedBy; } }

        /// <summary>
        /// Index order 0, 1, 2 matches the field order and the serializer order; any other index
        /// throws, in line with SlotCount 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0:
                    return slot.Fill(MAINTAINED);
                case 1:
                    return slot.Fill(By);
                case 2:
                    return slot.Fill(Keyword);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        /// <summary>
        /// Lazily created on the first Factory read and then reused.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2MaintainedBy,Db2MaintainedBy.Builder> {
            protected override Db2MaintainedBy CreateErrorNode(ref LocationInfo location)
            {
                return new Db2MaintainedBy(ref location);
            }

            protected override Db2MaintainedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2MaintainedBy(text);
            }

            public override Builder CreateBuilder(Db2MaintainedBy node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        static public Factory<Db2MaintainedBy, Db2MaintainedBy.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Without a keyword value, the existing Keyword node is reused. With one, a new keyword
        /// node is built from the enum with empty Comments, so comments on the old keyword node are
        /// not carried over. The MAINTAINED and By nodes are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new Db2MaintainedBy Copy(
            Nullable<MaintainedByKeyword> keyword=default,
            ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var result = (  Db2Emit.Instance.CreateMaintainedBy(
                        MAINTAINED,
                        By,
                        !keyword.HasValue ? this.Keyword : Db2Emit.Instance.MaintainedByKeyword(keyword.Value,new Comments())));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                 Db2Emit.Instance.CreateMaintainedBy(
                        ctx.Apply( MAINTAINED),
                        ctx.Apply( By),
                        ctx.Apply( Keyword));
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2MaintainedBy>
        {
            public override long Key { get { return Db2MaintainedBy.uniqueKey; } }

            protected override void WriteChildren(Db2MaintainedBy node, SerializerContext ctx)
            {
                ctx.Write<Db2Keyword>(node.MAINTAINED);
                ctx.Write<SqlKeyword>(node.By);
                ctx.Write<Db2MaintainedByKeyword>(node.Keyword);
            }

            protected override Db2MaintainedBy CreateObject(SerializerContext ctx)
            {
                return new Db2MaintainedBy((Db2Keyword)ctx.Read(),(SqlKeyword)ctx.Read(),(Db2MaintainedByKeyword)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Only the keyword kind is editable; the MAINTAINED and By children come from the origin
        /// or are supplied by Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2MaintainedBy>
        {
            private MaintainedByKeyword keyword;
            public Builder(Db2MaintainedBy origin = null)
                : base(origin)
            {
                // Stores the origin keyword node's Kind cast to the enum; without an origin the
                // field keeps the enum's default value.
                if (origin != null)
                {
                    this.keyword = (MaintainedByKeyword)origin.Keyword.Kind;
                    }
            }

            public override int TypeId
            {
                get { return Db2Constants.MaintainedBy; }
            }

            /// <summary>
            /// Setting any value, even the current one, marks the builder as modified.
            /// </summary>
            public MaintainedByKeyword Keyword
            {
                get { return this.keyword; }
                set {
                    var origin = this.Origin;
                    this.keyword = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// The non-nullable field converts to a Nullable that always has a value, so building
            /// from an origin always creates a fresh keyword node, even if the kind is unchanged.
            /// Without an origin, Db2Emit builds the node from the kind and Comments, and an
            /// ArgumentNullException becomes a missing-member exception.
            /// </summary>
            protected override Db2MaintainedBy BuildImpl()
            {
                if (this.Origin != null)
                    return  this.Origin.Copy(
                        keyword,
                        CopyTrackerToken);
                try{
                return Db2Emit.Instance.MaintainedBy(
                    keyword,
                    Comments);
                 }
                catch (ArgumentNullException ex) {throw GetMissingMemberException(ex);}
            }
        }
        /// <summary>
        /// Serializer key for this node type; it differs from Db2Hierarchy's key, so the two types
        /// can be told apart.
        /// </summary>
        const long uniqueKey = 639276723740226938L;
    }
}
