/*
 * Db2Hierarchy is an immutable syntax-tree node with two children, a keyword and a name, placed
 * under Db2TypedTableHierarchy. The internal constructors null-check both children before chaining
 * to protected constructors that store them, and other constructors build error nodes from a
 * location or raw text. GetSlot and SlotCount expose the children by index for generic traversal.
 * Copy and Replace rebuild the node through Db2Emit.Instance. The nested Serializer writes the
 * children in slot order and reads them back in that order, and Builder lets callers change only
 * the name.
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
    public class Db2Hierarchy : Db2TypedTableHierarchy
    {
        public readonly SqlKeyword Hierarchy;
        public readonly SqlName HierarchyName;
        public const string NodeName = "Hierarchy";
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any base constructor runs; it returns true or throws, so the conditional always passes
        /// hierarchy through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Hierarchy(SqlKeyword hierarchy, SqlName hierarchyName)
        : this(MemberValidation(hierarchy, hierarchyName) ? hierarchy : null, hierarchyName, 0)
        {    }
        /// <summary>
        /// Only the first null member, checked in declaration order, is reported; with both
        /// children null the parameter name is NodeName, "Hierarchy", not "HierarchyName".
        /// </summary>
        [ExcludeFromCodeCoverage]
         static bool MemberValidation(SqlKeyword hierarchy, SqlName hierarchyName)
        {
            String NullMemberName = 
                (hierarchy == null) ? NodeName :
                (hierarchyName == null) ? "HierarchyName" : null;
            
            if (NullMemberName != null) 
                throw new ArgumentNullException(NullMemberName, "Db2Hierarchy must not contain null members.");
                
            return true; 
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one;
        /// Serializer.CreateObject calls it, so deserialized nodes are built without the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Hierarchy(SqlKeyword hierarchy, SqlName hierarchyName, int __filler) : base(0)
        {
            this.Hierarchy = hierarchy;
            this.HierarchyName = hierarchyName;
        }
        /// <summary>
        /// Same null check as above, but the caller's LocationInfo is passed by reference to the
        /// location-aware base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2Hierarchy(SqlKeyword hierarchy, SqlName hierarchyName, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(hierarchy, hierarchyName) ? hierarchy : null, hierarchyName)
        {    }
        [ExcludeFromCodeCoverage]
        protected Db2Hierarchy(ref LocationInfo locationInfo, SqlKeyword hierarchy, SqlName hierarchyName)
        : base(ref locationInfo, false)
        {
            this.Hierarchy = hierarchy;
            this.HierarchyName = hierarchyName;
        }
        /// <summary>
        /// Passing isError through lets subclasses choose whether the location-only node is marked
        /// as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2Hierarchy(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {    }

        /// <summary>
        /// Builds an error node from the raw atom sequence, leaving both child fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2Hierarchy(Sequence<PlainAtom> text)
        : base(text)    {    }

        [ExcludeFromCodeCoverage]
        protected internal Db2Hierarchy(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected Db2Hierarchy(PlainAtom node)
        : base(node)    {    }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return Db2Constants.Hierarchy; } }

        /// <summary>
        /// Index 0 is the keyword and 1 the name; any other index throws, so this switch must stay
        /// in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0:
                    return slot.Fill(Hierarchy);
                case 1:
                    return slot.Fill(HierarchyName);
                default: throw new ArgumentException("Index out of bounds");
            };
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Created lazily by the Factory getter on first access and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<Db2Hierarchy,Db2Hierarchy.Builder> {
            protected override Db2Hierarchy CreateErrorNode(ref LocationInfo location)
            {
                return new Db2Hierarchy(ref location);
            }

            protected override Db2Hierarchy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2Hierarchy(text);
            }

            public override Builder CreateBuilder(Db2Hierarchy node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        static public Factory<Db2Hierarchy, Db2Hierarchy.Builder> Factory
        {
            get
            {
                if (factory == null)
                    factory = new NodeFactory();
                return factory;
            }
        }

        /// <summary>
        /// Only the name can be replaced: a null or omitted hierarchyName keeps the current one
        /// through ??, and the keyword is always reused. TrackCopy links the new node to this one
        /// using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new Db2Hierarchy Copy(
            SqlName hierarchyName=default,
            ICopyTrackerTokenSource trackerTokenSource=null)
        {
            var result = (  Db2Emit.Instance.CreateHierarchy(
                        Hierarchy,
                        hierarchyName??this.HierarchyName));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Each child is passed through the replacer context in slot order and the node is rebuilt
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                 Db2Emit.Instance.CreateHierarchy(
                        ctx.Apply( Hierarchy),
                        ctx.Apply( HierarchyName));
        }
        /// <summary>
        /// C# evaluates arguments left to right, so the first Read in CreateObject gets the keyword
        /// and the second the name, matching the order WriteChildren uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2Hierarchy>
        {
            /// <summary>
            /// Key identifies this node type in serialized data, so it must stay distinct from
            /// other node types' keys.
            /// </summary>
            public override long Key { get { return Db2Hierarchy.uniqueKey; } }

            protected override void WriteChildren(Db2Hierarchy node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Hierarchy);
                ctx.Write<SqlName>(node.HierarchyName);
            }

            protected override Db2Hierarchy CreateObject(SerializerContext ctx)
            {
                return new Db2Hierarchy((SqlKeyword)ctx.Read(),(SqlName)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Holds only the name member; the keyword cannot be set here and comes from the origin or
        /// from Db2Emit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2Hierarchy>
        {
            private BaseBuilder.Member<SqlName> hierarchyName;
            public Builder(Db2Hierarchy origin = null)
                : base(origin)
            {
                // Seeds the name from the origin, so the getter returns the existing value before
                // any set.
                if (origin != null)
                {
                    this.hierarchyName.Value = origin.HierarchyName;
                    }
            }

            public override int TypeId
            {
                get { return Db2Constants.Hierarchy; }
            }

            public SqlName HierarchyName
            {
                get { return hierarchyName.Value; }
                // Null is rejected here, so a missing name can only come from a builder with no
                // origin whose name was never set.
                set { hierarchyName.SetValue(value ?? throw new ArgumentNullException("value", "HierarchyName value can't be null."), this); }
            }
            
            public TBuilder GetHierarchyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
                 => this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref hierarchyName);
            public void SetHierarchyNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName => hierarchyName.SetBuilder(builder, this);
            /// <summary>
            /// The proxy reads and writes the hierarchyName field by reference rather than a copy.
            /// </summary>
            public MemberProxy<SqlName> GetHierarchyNameSlot() => CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.hierarchyName);
            
            /// <summary>
            /// With an origin, the node is copied with the current name and the builder's
            /// copy-tracker token. Without one, Db2Emit creates the node from the name and
            /// Comments, and an ArgumentNullException, such as an unset name, is turned into a
            /// missing-member exception.
            /// </summary>
            protected override Db2Hierarchy BuildImpl()
            {
                if (this.Origin != null)
                    return  this.Origin.Copy(
                        hierarchyName.GetValue(),
                        CopyTrackerToken);
                try{
                return Db2Emit.Instance.Hierarchy(
                    hierarchyName.GetValue(),
                    Comments);
                 }
                catch (ArgumentNullException ex) {throw GetMissingMemberException(ex);}
            }
        }
        const long uniqueKey = 639276723740225270L;
    }
}
