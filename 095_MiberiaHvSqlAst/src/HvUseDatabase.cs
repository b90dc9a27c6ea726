/*
 * Models a USE DATABASE statement as a syntax-tree node holding the USE keyword and a database
 * name. It follows the same pattern as the other generated nodes: validated constructors, error
 * constructors, two ordered slots, a serializer that writes and reads members in slot order, and
 * Copy and Replace methods that rebuild through HvEmit. The static constructor reads
 * HvLanguageServices.InitToken, so that class is initialized before any instance of this node
 * exists. The Builder tracks only the database name, which it can hold either as a node value or
 * as a nested builder.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Hv.Sql.Ast
{
    [Category("Statement")]
    public class HvUseDatabase: SqlStat, ISqlUse, IHvAst, IDynamicGrammarElement
    {
        
        public readonly SqlKeyword Use;

        
        public readonly Miberia.AnsiSql.AST.SqlName DatabaseName;

        

        public const string NodeName = "UseDatabase";

        /// <summary>
        /// Filled once by the static constructor from HvLanguageServices.InitToken. Each instance
        /// constructor reads it into a discard.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Ignores elementsContext and returns the same text for every node.
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            return $"USE DATABASE";
        }

        /// <summary>
        /// Exposes the database name as the context name. It is null only on error nodes, which
        /// leave members unset.
        /// </summary>
        public ISqlName GetContextName()
        {
            return this.DatabaseName;
        }


        private static NodeFactory factory;

        static HvUseDatabase()
        {
            InitToken = HvLanguageServices.InitToken;
        }
        
        #region Constructors
        
        /// <param name="use"> It should be not null.</param>
        ///<param name="databaseName"> It should be not null.</param>
        [ExcludeFromCodeCoverage]
        internal HvUseDatabase(SqlKeyword use, Miberia.AnsiSql.AST.SqlName databaseName) : this(MemberValidation(use, databaseName) ? use : null, databaseName, 0) {}

        /// <summary>
        /// Checks Use before DatabaseName, so if both are null the exception names "Use". Returning
        /// true lets it run inside the constructor initializer before any fields are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword use, Miberia.AnsiSql.AST.SqlName databaseName)
        {
            string argName =
                use is null ? "Use" :
                databaseName is null ? "DatabaseName" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "HvUseDatabase must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// The unused int only separates this overload from the validating one. It performs no null
        /// checks, which is why the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvUseDatabase(SqlKeyword use, Miberia.AnsiSql.AST.SqlName databaseName, int __filler) : base(0)
        {
            _ = InitToken;
            
            
            this.Use = use;
            this.DatabaseName = databaseName;
        }

        /// <summary>
        /// Validates first, then chains to the protected constructor that takes the location by ref
        /// as its first parameter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvUseDatabase(SqlKeyword use, Miberia.AnsiSql.AST.SqlName databaseName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(use, databaseName) ? use : null, databaseName) {}
        
        [ExcludeFromCodeCoverage]
        protected HvUseDatabase(ref LocationInfo locationInfo, SqlKeyword use, Miberia.AnsiSql.AST.SqlName databaseName) : base(ref locationInfo, false)
        {
            _ = InitToken;
            
            
            this.Use = use;
            this.DatabaseName = databaseName;
        }
        
        /// <summary>
        /// Passes the error flag through to the base and leaves Use and DatabaseName null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvUseDatabase(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvUseDatabase(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node at a source location; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvUseDatabase(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected HvUseDatabase(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
        #endregion



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return HvConstants.UseDatabase; }
        }
        
        
        /// <summary>
        /// Index 0 is the USE keyword and index 1 is the name, matching SlotCount 2; any other
        /// index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Use);
                case 1:
                    return slot.Fill(this.DatabaseName);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }



        #region Factory
        [ExcludeFromCodeCoverage]
        public static new Factory<HvUseDatabase, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvUseDatabase, Builder>
        {
            protected override HvUseDatabase CreateErrorNode(ref LocationInfo location)
            {
                return new HvUseDatabase(ref location);
            }

            protected override HvUseDatabase CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvUseDatabase(text);
            }

            public override Builder CreateBuilder(HvUseDatabase node)
            {
                return new Builder(node);
            }
        }

        #endregion

        /// <summary>
        /// Only the database name can be replaced; null keeps the current name, and the USE keyword
        /// is always reused. TrackCopy links the copy to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvUseDatabase Copy(Miberia.AnsiSql.AST.SqlName databaseName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacer = HvEmit.Instance.CreateUseDatabase(
                this.Use, (databaseName ?? this.DatabaseName)
            );
            this.TrackCopy(replacer, trackerTokenSource);
            return replacer;
        }

        /// <summary>
        /// Applies the replacer context to both members and emits a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateUseDatabase(
                ctx.Apply(this.Use),
                ctx.Apply(this.DatabaseName)
            );
        }
        /// <summary>
        /// Gets the LanguageServices instance for this language.
        /// </summary>
        /// <returns>The services instance.</returns>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            // Every node of this type shares the single HvLanguageServices instance.
            get { return HvLanguageServices.Instance; }
        }

        #region Serializer
        /// <summary>
        /// Serializer that enables HvUseDatabase nodes to be serialized by the framework.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvUseDatabase>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes members in slot order; CreateObject must read them back in the same order.
            /// </summary>
            protected override void WriteChildren(HvUseDatabase node, SerializerContext ctx)
            {
                ctx.Write(node.Use);
                ctx.Write(node.DatabaseName);
            }

            /// <summary>
            /// Casts the read objects back in write order and uses the filler constructor, so no
            /// null validation happens on read.
            /// </summary>
            protected override HvUseDatabase CreateObject(SerializerContext ctx)
            {
                return new HvUseDatabase(
                    (SqlKeyword)ctx.Read(),
                    (Miberia.AnsiSql.AST.SqlName)ctx.Read(),
                    0);
            }
        }

        /// <summary>
        /// Fixed key the serialization framework uses to match this node type to its serializer.
        /// </summary>
        private const long uniqueKey = 639276723729557054L;
        #endregion


        /// <summary>
        /// [WARNING] This class is a BUILDER OBJECT; therefore the syntax built node is freezable.
        /// It means that it is NOT inmutable, but it ensures that the node will be not traversable after calling the Build method.
        /// Also the object will not support recyling. Know that the underlying API does not guarantee the object will not be just collected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvUseDatabase>
        {
            /// <summary>
            /// A builder member slot that can hold either a finished name node or a nested builder
            /// that produces one.
            /// </summary>
            BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> databaseName;
            

            public Builder(HvUseDatabase origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin node so that an unedited builder reproduces
                    // the origin's name.
                    this.databaseName.Value = origin.DatabaseName;
                }
            }
            
            public override int TypeId
            {
                get { return HvConstants.UseDatabase; }
            }

            ///<summary>
            ///Gets or sets the database name.
            ///</summary>
            public Miberia.AnsiSql.AST.SqlName DatabaseName
            {
                get
                {
                    return(this.databaseName).Value;
                }
                set
                {
                    // Null is rejected here, before the member is touched, and the builder itself
                    // is passed so the member can be associated with it.
                    this.databaseName.SetValue(value ?? throw new System.ArgumentNullException("value", "DatabaseName value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets the Builder of the database name that can be used to configure the node's attribute.
            /// </summary>
            /// <remarks>This API supports the node builder infrastructure.</remarks>
            public TBuilder GetDatabaseNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Miberia.AnsiSql.AST.SqlName where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the field by ref so the member can be switched in place to hold the
                // builder that the factory returns.
                return this.GetBuilder(factory, ref this.databaseName);
            }

            /// <summary>
            /// Sets the database name's value to be built using the given builder.
            /// </summary>
            /// <remarks>This API supports the node builder infrastructure.</remarks>
            public void SetDatabaseNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Miberia.AnsiSql.AST.SqlName
            {
                // Replaces any stored value with a builder whose result is used at build time.
                this.databaseName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets an access proxy for the database name. This can be used to verify type compatibility for node assignment.
            /// </summary>
            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetDatabaseNameSlot()
            {
                // The ref-returning lambda gives the proxy access to the field itself rather than
                // to a copy of its contents.
                return CreateMemberProxy(this, r => ref r.databaseName);
            }
    
            /// <summary>
            /// GetValue resolves the member's current content. With an origin, Copy falls back to
            /// the origin's name when that content is null. Without an origin, a new node is
            /// emitted with the builder's comments, and any ArgumentNullException is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override HvUseDatabase BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        databaseName: this.databaseName.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken
                    );

                try
                {
                    return HvEmit.Instance.UseDatabase(
                        databaseName: this.databaseName.GetValue(),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException nulex) { throw GetMissingMemberException(nulex); }
            }
        }
    }
}
