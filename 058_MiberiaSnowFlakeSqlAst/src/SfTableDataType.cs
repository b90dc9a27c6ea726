/*
 * Defines the syntax-tree node for a table data type. The node holds a table keyword and an
 * optional parameter list as its signature, reports itself as SqlType.AnyType, and derives from
 * SqlDataType rather than SfDataType. Every constructor reads the static InitToken, so this
 * class's static initializer, which reads SfLanguageServices.InitToken, has run before a node
 * exists. Validation, slots, copying, replacement, serialization and the Builder all keep the same
 * order: keyword first, signature second.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfTableDataType : SqlDataType
    {
        public const string NodeName = "TableDataType";
        /// <summary>
        /// Required: the validating constructors throw when it is null.
        /// </summary>
        public readonly SqlKeyword Table;
        /// <summary>
        /// Empty when the type has no signature. Slot 1 and the serializer handle it through
        /// Option's methods.
        /// </summary>
        public readonly Option<SqlParameterList> TableSignature;
        /// <summary>
        /// Copied from SfLanguageServices when this class is initialized. Each constructor reads it
        /// into a discard, which ties node creation to that initialization.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken = SfLanguageServices.InitToken;
        private static NodeFactory factory;
        
        /// <summary>
        /// The value is the same for every instance, whatever the signature.
        /// </summary>
        public override SqlType Value { get { return SqlType.AnyType; } }
        
        /// <summary>
        /// Yields one entry, the same text GetName returns.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Names {
            get {
                yield return GetName(NameFormat.Fullname);
            }
        }
        
        /// <summary>
        /// The format argument is ignored. EnumValues.ToText turns Table.Kind into text, which is
        /// then upper-cased, so a kind whose text is table gives TABLE.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return Miberia.AnsiSql.AST.EnumValues.ToText(Table.Kind).ToUpper();
        }
        /// <summary>
        /// MemberValidation throws for a null keyword before chaining; the signature is passed
        /// through as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfTableDataType(SqlKeyword table, Option<SqlParameterList> tableSignature) : 
                this(MemberValidation(table) ? table : default(SqlKeyword), tableSignature, 0) {
        }
        
        /// <summary>
        /// Returns true or throws ArgumentNullException naming the Table member, so the check fits
        /// in a constructor-chaining expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword table)
        {
            string paramName = table == null ? "Table" : null;
            if ((paramName != null)) {
                throw new System.ArgumentNullException(paramName, "SfTableDataType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Sets both fields without the null check and passes 0 to the base; the int argument is
        /// not read. The serializer's CreateObject uses this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfTableDataType(Miberia.AnsiSql.AST.SqlKeyword table, Option<SqlParameterList> tableSignature, int __filler) : 
                base(0) {
            _ = InitToken;
            this.Table = table;
            this.TableSignature = tableSignature;
        }
        
        /// <summary>
        /// Validates like the other internal constructor, then keeps the source location and passes
        /// false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfTableDataType(SqlKeyword table, Option<SqlParameterList> tableSignature, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(table) ? table : default(SqlKeyword), tableSignature) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfTableDataType(ref LocationInfo locationInfo, SqlKeyword table, Option<SqlParameterList> tableSignature) : 
                base(ref locationInfo, false) {
            _ = InitToken;
            this.Table = table;
            this.TableSignature = tableSignature;
        }
        
        /// <summary>
        /// This constructor and the next three assign neither member, so Table is null and
        /// TableSignature keeps its default; they still read InitToken.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfTableDataType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfTableDataType(Sequence<PlainAtom> text) : 
                base(text) {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true to the base for an error node; NodeFactory uses this overload and the
        /// raw-text one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfTableDataType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfTableDataType(PlainAtom node) : 
                base(node) {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SfConstants.TableDataType;
            }
        }
        
        /// <summary>
        /// Slot 0 is the keyword and slot 1 the optional signature, filled through Option.Fill. Any
        /// other index throws, which matches a SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(this.Table);
            }
            if ((index == 1)) {
                return this.TableSignature.Fill(ref slot);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int SlotCount {
            get {
                return 2;
            }
        }
        
        /// <summary>
        /// The NodeFactory is created on first access and reused afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public static Zenletia.Common.AST.Factory<SfTableDataType, SfTableDataType.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Null for the signature keeps the current one, while any supplied Option replaces it
        /// whatever its contents. The keyword is always kept, and the copy is recorded through
        /// TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfTableDataType Copy(Option<SqlParameterList>? tableSignature = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SfEmit.Instance.CreateTableDataType(Table, tableSignature ?? TableSignature);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Applies the replacer context to both members and builds a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateTableDataType(
                        ctx.Apply(this.Table),
                        ctx.Apply(this.TableSignature));
        }
        
        /// <summary>
        /// Returns SfLanguageServices.Instance as the language services for this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public override LanguageServices Services {
            get {
                return SfLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders seeded with
        /// an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfTableDataType, SfTableDataType.Builder>
        {
            protected override SfTableDataType CreateErrorNode(ref LocationInfo location)
            {
                return new SfTableDataType(ref location);
            }
            
            protected override SfTableDataType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfTableDataType(text);
            }
            
            public override SfTableDataType.Builder CreateBuilder(SfTableDataType node)
            {
                return new SfTableDataType.Builder(node);
            }
        }
        
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : CompoundSerializer<SfTableDataType> 
        {
            /// <summary>
            /// Key returns this constant; each serializer in these files uses a different value.
            /// </summary>
            const long uniqueKey = 639276724022688241L;
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the keyword first and the signature second. CreateObject reads them in the
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SfTableDataType node, SerializerContext ctx)
            {
                ctx.Write(node.Table);
                node.TableSignature.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads and casts the keyword, then reads the signature with Option.Read, and builds
            /// through the constructor that does not check for null.
            /// </summary>
            protected override SfTableDataType CreateObject(SerializerContext ctx)
            {
                return new SfTableDataType(((SqlKeyword)ctx.Read()), Option<SqlParameterList>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Holds the signature as a builder member that can take a finished parameter list or a
        /// nested builder. There is no member for the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfTableDataType> 
        {
            
            /// <summary>
            /// Preloads the signature from origin when it has one, so an unchanged builder
            /// reproduces it.
            /// </summary>
            public Builder(SfTableDataType origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    if (origin.TableSignature.HasValue) {
                        this.tableSignature.Value = origin.TableSignature.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return SfConstants.TableDataType;
                }
            }
            
            private BaseBuilder.Member<SqlParameterList> tableSignature;
            
            /// <summary>
            /// The setter goes through SetValue with this builder passed as the owner.
            /// </summary>
            public SqlParameterList TableSignature {
                get {
                    return this.tableSignature.Value;
                }
                set {
                    this.tableSignature.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Creates the signature builder through the given factory and keeps it in the same
            /// member, so BuildImpl builds it.
            /// </summary>
            public TBuilder GetTableSignatureBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlParameterList where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.tableSignature);
            }
            
            /// <summary>
            /// This overload uses SqlParameterList.Factory, so the nested builder is a
            /// SqlParameterList.Builder.
            /// </summary>
            public SqlParameterList.Builder GetTableSignatureBuilder()
            {
                return this.GetTableSignatureBuilder(SqlParameterList.Factory);
            }
            
            /// <summary>
            /// Installs an existing builder in the signature member, to be built later by
            /// BuildImpl.
            /// </summary>
            public void SetTableSignatureBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlParameterList {
                this.tableSignature.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the signature field by reference, so changes made through it land
            /// in this builder.
            /// </summary>
            public MemberProxy<SqlParameterList> GetTableSignatureSlot()
            {
                return CreateMemberProxy<Builder, SqlParameterList>(this, (Builder @this) => ref @this.tableSignature);
            }
            
            /// <summary>
            /// A nested signature builder wins over a plain value. With an origin, the result is
            /// wrapped by Option.New and always passed to Copy, so it replaces the origin's
            /// signature. With no origin, the emitter receives the signature and the comments.
            /// </summary>
            protected override SfTableDataType BuildImpl()
            {
                if ((this.Origin != default(SfTableDataType))) {
                    return this.Origin.Copy(Option.New(tableSignature.Builder?.Build() ?? tableSignature.Value), this.CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.TableDataType(tableSignature.Builder?.Build() ?? tableSignature.Value, this.Comments);
                }
                catch (System.ArgumentNullException ax) {
                    throw this.GetMissingMemberException(ax);
                }
            }
        }
    }
}
