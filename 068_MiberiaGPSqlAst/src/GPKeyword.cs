/*
 * The dialect's base keyword atom. It keeps the keyword kind as a ushort, exposes it as the
 * Keyword enum and as an int, and turns it back into text on request. The constructors pass the
 * kind to SqlAtom as an int, and this class writes its own field only in SetKind. Equality
 * compares kinds alone, so all subclasses share it. An explicit conversion from Keyword goes
 * through GPEmit, and a private exported serializer creates a bare instance.
 */
namespace Miberia.GP.Sql.Ast
{
    using Pg = Miberia.Pg.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;
    
    
    public class GPKeyword : SqlAtom
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        /// <summary>
        /// Stored as ushort, so SetKind keeps only the low 16 bits of the value it is given.
        /// </summary>
        private ushort kind;
        
        private const long uniqueKey = 639276723828086084L;
        
        static GPKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        protected GPKeyword()
        {
        }
        
        internal GPKeyword(Keyword kind, ref EmitMetadata md) : 
                base(((int)(kind)), ref md)
        {
        }
        
        internal GPKeyword(string text, Keyword kind, ref AtomMetadata md) : 
                base(text, ((int)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.Keyword;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }
        
        /// <summary>
        /// Casts the stored ushort back to the enum; an unset field reads as the enum's zero value.
        /// </summary>
        public Keyword Kind
        {
            [ExcludeFromCodeCoverage()]
            get
            {
                return ((Keyword)(this.kind));
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int IntKind
        {
            get
            {
                return this.kind;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override string SetKind(int value, bool getText)
        {
            // The ushort cast truncates larger values; for example, 65536 is stored as 0 and 65537
            // as 1.
            this.kind = ((ushort)(value));
            // When no text is requested, only the kind is stored and null is returned.
            if ((getText == false))
            {
                return null;
            }
            return ((Keyword)(this.kind)).ToText();
        }
        
        [ExcludeFromCodeCoverage()]
        public override bool SEquals(IAst other)
        {
            // Any GPKeyword subclass matches when the numeric kind is equal. Text and concrete
            // type are ignored, so a GPGroupQueueKeyword and a plain GPKeyword with the same kind
            // compare equal. A null or non-keyword argument yields false.
            GPKeyword otherKeyword = other as GPKeyword;
            return ((otherKeyword != null) 
                        && (otherKeyword.kind == this.kind));
        }
        
        /// <summary>
        /// Explicit, unlike the subclasses' implicit conversions; the instance comes from
        /// GPEmit.Keyword.
        /// </summary>
        public static explicit operator GPKeyword(Keyword keyword)
        {
            return GPEmit.Instance.Keyword(keyword);
        }
        
        [Export(typeof(ISerializerDelegate))]
        private new class Serializer : Atom.Serializer<GPKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPKeyword CreateObject(SerializerContext ctx)
            {
                return new GPKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPKeyword.uniqueKey;
                }
            }
        }
    }
}
