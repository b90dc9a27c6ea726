/*
 * Defines an immutable syntax-tree node with three children: the keyword nodes External and Name,
 * and the literal node Path, held in that order. The validating constructors reject any null
 * child, while the error constructors used by NodeFactory leave all children null. GetSlot,
 * SlotCount and the Serializer share the same child order. Copy, Replace and Builder return new
 * nodes built by TdEmit. Through Copy, and through a Builder that has an origin, only Path can
 * change; External and Name are carried over as the same nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdExternalName : SqlRoutineBody, IT12DataAst
    {
        /// <summary>
        /// The three children are readonly and set only in constructors; they stay null on error
        /// nodes.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword External;
        public readonly Miberia.AnsiSql.AST.SqlKeyword Name;
        public readonly SqlLiteral Path;
        public const string NodeName = "ExternalName";
        static readonly Nil InitToken;
        static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723623463135L;
        
        /// <summary>
        /// Validation runs inside the constructor-initializer argument, because an initializer
        /// cannot contain statements. MemberValidation returns true or throws, so external is
        /// passed on unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdExternalName(Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword name, SqlLiteral path) : 
                this((MemberValidation(external, name, path) ? external : null), name, path, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword name, SqlLiteral path)
        {
            // Checks in order External, Name, Path and reports only the first null one. For
            // example, with External and Name set and Path null, the parameter name is "Path".
            string invalidMemberName = (null == external ? "External" : (null == name ? "Name" : (null == path ? "Path" : null)));
            if(null != invalidMemberName)
            {  throw new System.ArgumentNullException(invalidMemberName, "TdExternalName must not contain null members.");  }
            return true;
        }

        /// <summary>
        /// The unused int parameter only sets this unchecked overload apart from the validating
        /// one. Serializer.CreateObject calls it, so deserialized children skip MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalName(
                Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword name, SqlLiteral path, int __filler)
                : base(0)
        {
            _ = InitToken;
            
            this.External = external;
            this.Name = name;
            this.Path = path;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdExternalName(
                Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword name, SqlLiteral path, ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(external, name, path) ? external : null), name, path)
        {
        }

        /// <summary>
        /// Location-aware constructor for a well-formed node: it passes isError false and stores
        /// the validated children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalName(ref LocationInfo locationInfo, 
                Miberia.AnsiSql.AST.SqlKeyword external, Miberia.AnsiSql.AST.SqlKeyword name, SqlLiteral path)
                : base(ref locationInfo, false)
        {
            _ = InitToken;

            this.External = external;
            this.Name = name;
            this.Path = path;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalName(ref LocationInfo locationInfo, bool isError) :
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdExternalName(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: it passes isError true and leaves External, Name and Path
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdExternalName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdExternalName(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.ExternalName; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0, 1 and 2 map to External, Name and Path. Any other index throws
            // ArgumentException, so the upper bound must stay in step with SlotCount.
            switch (index)
            {
                case 0: return slot.Fill(External);
                case 1: return slot.Fill(Name);
                case 2: return slot.Fill(Path);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        /// <summary>
        /// The NodeFactory is built on first access and cached in the static field.
        /// </summary>
        public static Factory<TdExternalName, Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null path keeps the current Path node; a non-null one is used in its place. External
        /// and Name are always reused. For example, Copy(lit) gives a node sharing External and
        /// Name with this one and holding lit as Path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdExternalName Copy(
                SqlLiteral path = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateExternalName(
                    External, Name, (path == null ? Path : path));
            // Links the copy to this node through the optional token source.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to each child in slot order and builds a new node; no copy tracking is
            // done here.
            return TdEmit.Instance.CreateExternalName(
                    ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(External), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(Name), ctx.Apply<SqlLiteral>(Path));
        }

        public override LanguageServices Services
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get { return TdLanguageServices.Instance; }
        }

        static TdExternalName()
        {
            // Reading TdLanguageServices.InitToken makes TdLanguageServices initialize before the
            // first node of this type is constructed.
            InitToken = TdLanguageServices.InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdExternalName, Builder>
        {
            protected override TdExternalName CreateErrorNode(ref LocationInfo location)
            {
                return new TdExternalName(ref location);
            }

            protected override TdExternalName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdExternalName(text);
            }

            public override Builder CreateBuilder(TdExternalName node) 
            { 
                return new Builder(node); 
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdExternalName>
        {
            public override long Key 
            { 
                get { return uniqueKey; } 
            }
            
            protected override void WriteChildren(TdExternalName node, SerializerContext ctx)
            {
                // The write order must match CreateObject's read order: External, Name, Path.
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.External);
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.Name);
                ctx.Write<SqlLiteral>(node.Path);
            }
            
            protected override TdExternalName CreateObject(SerializerContext ctx) 
            {
                // Reads the children in write order and calls the unchecked constructor.
                return new TdExternalName(
                        (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (SqlLiteral) ctx.Read(), 0);
            }
       }

        /// <summary>
        /// Holds the Path node itself. External and Name have no setters and come from Origin or
        /// from TdEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdExternalName>
        {
            private SqlLiteral path;

            public Builder(TdExternalName origin = null) : base(origin)
            {
                if(null != origin)
                {
                    // Takes the origin's Path reference. Without an origin, path starts as null
                    // until it is set.
                    path = origin.Path;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.ExternalName; } 
            }

            public SqlLiteral Path
            {
                get { return path; }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null Path
                    // reaches Copy, which then keeps the origin's Path, so setting null there
                    // means no change to Path.
                    if(null == Origin && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Path value can't be null.");
                    }
                    path = value;
                    SetModified();
                }
            }

            override protected TdExternalName BuildImpl()
            {
                // With an origin, the result is a tracked copy that carries over External and
                // Name.
                if (false == (Origin == null))
                {
                    return Origin.Copy(path, CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.ExternalName(path, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    // An ArgumentNullException from TdEmit, for example when path was never set,
                    // is turned into the builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
