/*
 * Represents a library clause as an immutable syntax-tree node with two children, a keyword and a
 * name, and provides what the AST framework needs to walk, copy, rebuild, serialize and edit it.
 * The internal constructors reject a null child before handing off to protected constructors that
 * only store the fields. The serializer and the error paths call those protected constructors
 * directly. GetSlot and SlotCount expose the children in a fixed order (keyword, then name), and
 * Replace and the serializer use the same order. The nested Builder can change only the name, and
 * it builds a node either by copying an origin node or by asking OraEmit to create one.
 */
using System;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Both children are readonly, so any change has to produce a new node through Copy, Replace or
    /// the Builder.
    /// </summary>
    public class OraLibraryClause : OraCompound
    {
        public readonly OraKeyword Library;
        public readonly SqlName Name;
        public const string NodeName = "LibraryClause";
        
        #region Constructors.

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes library
        /// through unchanged. Putting it there runs the null check inside the constructor
        /// initializer, before any field is set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLibraryClause(OraKeyword library, SqlName name):
            this(MemberValidation(library, name) ? library : default, name, 0)
        { }

        /// <summary>
        /// Library is checked first, so when both children are null the exception names Library. It
        /// returns true only so the check can be used inside an expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword library, SqlName name)
        {
            string member = library == default(OraKeyword) ? "Library" : name == default(SqlName) ? "Name" : default;
            if (member != default)
            {
                throw new ArgumentNullException(member, $"{nameof(OraLibraryClause)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without checking them. The int argument only separates this overload
        /// from the validating constructor that takes the same two node parameters. The serializer
        /// uses this constructor to rebuild nodes from stored data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLibraryClause(OraKeyword library, SqlName name, int __filler):
            base(0)
        { 
            Library = library;
            Name = name;
        }

        /// <summary>
        /// Runs the same validation as the plain internal constructor, and also records the source
        /// location and passes isError false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraLibraryClause(OraKeyword library, SqlName name, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(library, name) ? library : default, name)
        { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLibraryClause(ref LocationInfo locationInfo, OraKeyword library, SqlName name):
            base(ref locationInfo, false)
        { 
            Library = library;
            Name = name;
        }

        /// <summary>
        /// Sets no children, so Library and Name stay null, and the caller decides the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLibraryClause(ref LocationInfo locationInfo, bool isError):
            base(ref locationInfo, isError)
        { }

        /// <summary>
        /// Error node built from raw text atoms, with both children left null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLibraryClause(Sequence<PlainAtom> text):
            base(text)
        { }

        /// <summary>
        /// Error node at a location, used by NodeFactory. It passes isError true and leaves both
        /// children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraLibraryClause(ref LocationInfo locationInfo):
            base(ref locationInfo, true)
        { }

        /// <summary>
        /// Wraps a single plain atom through the base constructor and sets no children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraLibraryClause(PlainAtom node):
            base(node)
        { }

        #endregion

        #region ICompound interface.

        /// <summary>
        /// Type code for this node kind; Builder.TypeId returns the same constant.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.LibraryClause; }
        }

        /// <summary>
        /// Index 0 maps to Library and index 1 to Name. Any other index throws, so callers must
        /// stay below SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) { return slot.Fill(Library); }
            if(index == 1) { return slot.Fill(Name); }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of indices GetSlot accepts.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        
        /// <summary>
        /// Holds the factory after the first read of Factory creates it.
        /// </summary>
        private static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraLibraryClause, OraLibraryClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null name keeps this node's Name, and Library is always carried over, so Copy() with
        /// no arguments yields a new node with the same children. TrackCopy then links the copy to
        /// this node through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraLibraryClause Copy(SqlName name = default(SqlName), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var emited = OraEmit.Instance.CreateLibraryClause(Library, name ?? Name);
            TrackCopy(emited, trackerTokenSource);
            return emited;
        }

        /// <summary>
        /// Applies the replacer to each child in slot order and creates a fresh node from the
        /// results, leaving this node unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateLibraryClause(
                ctx.Apply(Library), 
                ctx.Apply(Name)
            );
        }

        /// <summary>
        /// Gives the framework error-node and builder creation for this type. Both kinds of error
        /// node come back with null children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraLibraryClause, OraLibraryClause.Builder>
        {
            protected override OraLibraryClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraLibraryClause(ref location);
            }

            protected override OraLibraryClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraLibraryClause(text);
            }

            public override OraLibraryClause.Builder CreateBuilder(OraLibraryClause node)
            {
                return new OraLibraryClause.Builder(node);
            }
        }
        
        /// <summary>
        /// The MEF Export lets a composition container find this class as an ISerializerDelegate.
        /// Key links serialized data to this class.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraLibraryClause>
        {
            const long uniqueKey = 639276723780195005;
            #region ISerializerDelegate implementation.
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes Library and then Name. CreateObject reads them back in the same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraLibraryClause node, SerializerContext ctx)
            {
                ctx.Write(node.Library);
                ctx.Write(node.Name);
            }

            /// <summary>
            /// Uses the storing constructor, so children read from data are not passed through
            /// MemberValidation.
            /// </summary>
            protected override OraLibraryClause CreateObject(SerializerContext ctx)
            {
                return new OraLibraryClause((OraKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);
            }
            #endregion
        }

        #endregion

        #region Builder implementation.
        /// <summary>
        ///     Provides a way to create or modify instances of type <see cref="OraLibraryClause"></see>.
        /// </summary>
        /// <seealso cref="OraLibraryClause"/>
        /// <seealso cref="Builder"/>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraLibraryClause>
        {
            #region Members

            /// <summary>
            /// Only the name is editable here; Library reaches the result only through Origin.Copy.
            /// </summary>
            Member<SqlName> name;


            #endregion

            #region Constructor

            /// <summary>
            /// When given an origin node, the builder starts from its Name, so a build with no
            /// edits reproduces that name.
            /// </summary>
            public Builder(OraLibraryClause origin = default): base(origin)
            {
                if(origin != default)
                {
                    name.Value = origin.Name;
                }
            }

            #endregion

            #region Public read-write properties. (Supports GWT)

            public override int TypeId
            {
                get { return OraConstants.LibraryClause; }
            }

            /// <summary>
            /// The setter rejects null before SetValue stores the value along with this builder.
            /// </summary>
            public SqlName Name 
            { 
                get { return name.Value; } 
                set 
                {
                    name.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."),
                        this
                    );
                }
            }

            #endregion

            #region Support for nested builders 

            /// <summary>
            /// Returns a nested builder for the name slot, created through the given factory, so
            /// the name can be edited in place.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: SqlName
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            /// <summary>
            /// Puts a nested builder in the name slot in place of a direct value.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the name field, so the proxy works on this
            /// builder's own storage rather than on a copy.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }

            #endregion

            /// <summary>
            /// With an origin, the builder copies it, and if name.GetValue() is null, Copy keeps
            /// the origin's Name. Without an origin, OraEmit creates the clause from the name and
            /// the collected comments. Any ArgumentNullException from that call is rethrown as the
            /// framework's missing-member exception.
            /// </summary>
            protected override OraLibraryClause BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }

                try
                {
                    return OraEmit.Instance.LibraryClause(name.GetValue(), Comments);
                                        
                }
                catch(ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

       }

#endregion

    }
}
