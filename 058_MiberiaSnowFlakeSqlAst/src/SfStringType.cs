/*
 * Defines the syntax-tree node for a string data type. The node holds a keyword plus an optional
 * size, reports itself as SqlType.String, and is named by the keyword's text in upper case. The
 * internal constructors reject a null keyword through MemberValidation and chain to protected
 * constructors that store both members; the remaining constructors build error nodes for the
 * nested NodeFactory. Tree walkers see the keyword in slot 0 and the optional size in slot 1.
 * Copy, Replace and the Builder create nodes through SfEmit.Instance, and the Builder can only
 * change the size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfStringType : SfDataType
    {
        /// <summary>
        /// The value is the same for every instance, whatever the keyword or size.
        /// </summary>
        public override SqlType Value => SqlType.String;

        public const string NodeName = "StringType";
        
        /// <summary>
        /// Non-null on nodes from the validating constructors; the error-node constructors leave it
        /// unset.
        /// </summary>
        public readonly SqlKeyword String;
        
        /// <summary>
        /// Empty when no size was given. It is filled into slot 1 and serialized through Option's
        /// own methods.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Size;

        private static NodeFactory factory;

        /// <summary>
        /// Both arms return the same value, so the format never changes the result: keyword text
        /// varchar gives VARCHAR, and the size is not part of the name.
        /// </summary>
        public override string GetName(NameFormat format) => format switch
        {
            NameFormat.TypeNameSuffix => String.Text.ToUpper(),

            _ => String.Text.ToUpper()
            
        };

        /// <summary>
        /// Matches GetName, so the type name also leaves out the size.
        /// </summary>
        public override string GetTypeName() => String.Text.ToUpper();

        /// <summary>
        /// A single empty string, not the keyword text.
        /// </summary>
        public override IEnumerable<string> Names => [ string.Empty ];

        /// <summary>
        /// The validation call throws for a null keyword before chaining; the size is passed
        /// through as given.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfStringType(SqlKeyword @string, Option<SqlDataTypeSize> size) : 
                this(MemberValidation(@string) ? @string : default(SqlKeyword), size, 0) {
        }
        
        /// <summary>
        /// Returns true or throws ArgumentNullException naming the String member, so the check can
        /// sit inside a constructor-chaining expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @string)
        {
            string paramName = @string == null ? "String" : null;
            if ((paramName != null)) {
                throw new System.ArgumentNullException(paramName, "SfStringType must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// Sets both fields without the null check and passes 0 to the base; the int argument is
        /// not read. The serializer's CreateObject calls this overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfStringType(Miberia.AnsiSql.AST.SqlKeyword @string, Option<SqlDataTypeSize> size, int __filler) : 
                base(0) {
            this.String = @string;
            this.Size = size;
        }
        
        /// <summary>
        /// Validates like the other internal constructor, then keeps the source location and passes
        /// false as the error flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal SfStringType(SqlKeyword @string, Option<SqlDataTypeSize> size, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(@string) ? @string : default(SqlKeyword), size) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfStringType(ref LocationInfo locationInfo, SqlKeyword @string, Option<SqlDataTypeSize> size) : 
                base(ref locationInfo, false) {
            this.String = @string;
            this.Size = size;
        }
        
        /// <summary>
        /// This constructor and the next three assign neither field, so String is null and Size
        /// keeps its default value on such nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfStringType(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfStringType(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Passes true to the base to mark an error node; NodeFactory uses it together with the
        /// raw-text overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected internal SfStringType(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected SfStringType(PlainAtom node) : 
                base(node) {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType {
            get {
                return SfConstants.StringType;
            }
        }
        
        /// <summary>
        /// Slot 0 is the keyword and slot 1 the optional size, filled through Option.Fill. Any
        /// other index throws, which matches a SlotCount of 2.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ((index == 0)) {
                return slot.Fill(this.String);
            }
            if ((index == 1)) {
                return this.Size.Fill(ref slot);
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
        public static Zenletia.Common.AST.Factory<SfStringType, SfStringType.Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// The nullable argument tells omission apart from a new value. Null keeps the current
        /// Size, while any supplied Option replaces it whatever its contents. The keyword is always
        /// kept, and the copy is recorded through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public SfStringType Copy(Option<SqlDataTypeSize>? size = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var res = SfEmit.Instance.CreateStringType(String, size ?? Size);
            TrackCopy(res, trackerTokenSource);
            return res;
        }
        
        /// <summary>
        /// Applies the replacer context to both members and builds a new node from the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateStringType(
                        ctx.Apply(this.String),
                        ctx.Apply(this.Size));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        private class NodeFactory : Zenletia.Common.AST.Factory<SfStringType, SfStringType.Builder>
        {
            protected override SfStringType CreateErrorNode(ref LocationInfo location)
            {
                return new SfStringType(ref location);
            }
            
            protected override SfStringType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfStringType(text);
            }
            
            public override SfStringType.Builder CreateBuilder(SfStringType node)
            {
                return new SfStringType.Builder(node);
            }
        }
        
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal class Serializer : CompoundSerializer<SfStringType> 
        {
            /// <summary>
            /// Key returns this constant; each serializer in these files uses a different value.
            /// </summary>
            const long uniqueKey = 639276724022690597L;
            
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the keyword first and the size second. CreateObject reads them back in that
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(SfStringType node, SerializerContext ctx)
            {
                ctx.Write(node.String);
                node.Size.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads and casts the keyword, then reads the size with Option.Read, and builds
            /// through the constructor that does not check for null.
            /// </summary>
            protected override SfStringType CreateObject(SerializerContext ctx)
            {
                return new SfStringType(((SqlKeyword)ctx.Read()), Option<SqlDataTypeSize>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Holds the size as a builder member that can take either a finished node or a nested
        /// builder. There is no member for the keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfStringType> 
        {
            
            /// <summary>
            /// Preloads the size from origin when it has one, so building an unchanged builder
            /// reproduces the origin's size.
            /// </summary>
            public Builder(SfStringType origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    if (origin.Size.HasValue) {
                        this.size.Value = origin.Size.Value;
                    }
                }
            }
            
            public override int TypeId {
                get {
                    return SfConstants.StringType;
                }
            }
            
            private BaseBuilder.Member<SqlDataTypeSize> size;
            
            /// <summary>
            /// The setter goes through SetValue with this builder passed as the owner.
            /// </summary>
            public SqlDataTypeSize Size {
                get {
                    return this.size.Value;
                }
                set {
                    this.size.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Creates the size builder through the given factory and keeps it in the same member,
            /// so BuildImpl builds it.
            /// </summary>
            public TBuilder GetSizeBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataTypeSize where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return this.GetBuilder(factory, ref this.size);
            }
            
            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
                this.size.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// The proxy reaches the size field by reference, so changes made through it land in
            /// this builder.
            /// </summary>
            public MemberProxy<SqlDataTypeSize> GetSizeSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this, (Builder @this) => ref @this.size);
            }
            
            /// <summary>
            /// A nested size builder wins over a plain value: its Build result is used if present,
            /// otherwise size.Value. With an origin, that result is wrapped by Option.New and
            /// always passed to Copy, so it replaces the origin's size. With no origin, the emitter
            /// receives the size and the comments.
            /// </summary>
            protected override SfStringType BuildImpl()
            {
                if ((this.Origin != default(SfStringType))) {
                    return this.Origin.Copy(Option.New(size.Builder?.Build() ?? size.Value), this.CopyTrackerToken);
                }
                try {
                    return SfEmit.Instance.StringType(size.Builder?.Build() ?? size.Value, this.Comments);
                }
                catch (System.ArgumentNullException ax) {
                    throw this.GetMissingMemberException(ax);
                }
            }
        }
    }
}
