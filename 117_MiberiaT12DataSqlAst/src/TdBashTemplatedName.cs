/*
 * Represents a simple SQL name node whose Name, inherited from SqlSimpleName, is its only child in
 * slot 0. ExtractBindings returns the ShellVariableSite values that TdBashTemplateExtractor finds
 * in that identifier's text. Copy, Replace and serialization each rebuild the node from that one
 * identifier through TdEmit or the filler constructor. The static constructor captures
 * TdLanguageServices.InitToken before any instance exists, and each instance constructor reads
 * that field. The nested Builder keeps its own copy of the name and turns it into a node through
 * either Copy or TdEmit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

 namespace Miberia.T12Data.Sql.Ast
{
     
    public class TdBashTemplatedName : SqlSimpleName, ITdShellVariableBearingNode
    {
       /// <summary>
       /// A null Name passes null text to the extractor instead of throwing here.
       /// </summary>
       public IEnumerable<ShellVariableSite> ExtractBindings()
           => TdBashTemplateExtractor.Extract(Name?.Text);

        public const string NodeName = "BashTemplatedName";

        #region Constructors
        [ExcludeFromCodeCoverage]
        internal TdBashTemplatedName(SqlIdent name) : this(MemberValidation(name) ? name : null, 0)
        {
        }

        /// <summary>
        /// Either returns true or throws ArgumentNullException with parameter name "Name". The
        /// callers' ternaries therefore always forward the name unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlIdent name)
        {
            string msg;
            msg = (name == null) ? "Name" : null;
            if (msg != null)
            {
                throw new ArgumentNullException(msg, "TdBashTemplatedName must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Hands the name to the base filler overload without validation. The Serializer creates
        /// nodes this way, so a deserialized null is accepted.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdBashTemplatedName(SqlIdent name, int __filler) : base(name, 0)
	    {
	        if (InitToken == null) { return; }
        }

        [ExcludeFromCodeCoverage]
        internal TdBashTemplatedName(SqlIdent name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdBashTemplatedName(ref LocationInfo locationInfo, SqlIdent name) : base(ref locationInfo, name)
        {
	        if (InitToken == null) { return; }
        }

        [ExcludeFromCodeCoverage]
        protected TdBashTemplatedName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
	        if (InitToken == null) { return; }
        }

        [ExcludeFromCodeCoverage]
        protected internal TdBashTemplatedName(Sequence<PlainAtom> text) : base(text)
        {
	        if (InitToken == null) { return; }
        }

        [ExcludeFromCodeCoverage]
        protected internal TdBashTemplatedName(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
	        if (InitToken == null) { return; }
        }

        [ExcludeFromCodeCoverage]
        protected TdBashTemplatedName(PlainAtom node) : base(node)
        {
	        if (InitToken == null) { return; }
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.BashTemplatedName;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; it holds the inherited
            // Name.
            if (index == 0) { return slot.Fill(Name); }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created on first access and then kept in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdBashTemplatedName, Builder> Factory => factory ?? (factory = new NodeFactory());

        private static NodeFactory factory = null;


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdBashTemplatedName, Builder>
        {
            protected override TdBashTemplatedName CreateErrorNode(ref LocationInfo location)
            {
                return new TdBashTemplatedName(ref location);
            }
            protected override TdBashTemplatedName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdBashTemplatedName(text);
            }
            public override Builder CreateBuilder(TdBashTemplatedName node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdBashTemplatedName Copy(SqlIdent name = null, ICopyTrackerTokenSource trackerTokenSource = null)   
        {
            // A null argument keeps the current Name. Copy() therefore clones the node, while
            // Copy(n) gives a node named n.
            var ret = TdEmit.Instance.CreateBashTemplatedName(name ?? this.Name);
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to the name and emits a new node from the result,
            // leaving this one unchanged.
            return TdEmit.Instance.CreateBashTemplatedName(ctx.Apply(this.Name));
        }



        /// <summary>
        /// Nodes of this type report TdLanguageServices.Instance in place of whatever the base
        /// class would return.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdBashTemplatedName>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdBashTemplatedName node, SerializerContext ctx)
            {
                // Writes exactly one child, and CreateObject reads one value back in the same
                // order.
                ctx.Write(node.Name);
            }

            protected override TdBashTemplatedName CreateObject(SerializerContext ctx)
            {
                return new TdBashTemplatedName((SqlIdent)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Because this type declares a static constructor, it runs before the first instance is
        /// built, so every instance constructor sees InitToken already copied.
        /// </summary>
        static TdBashTemplatedName()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        private const long uniqueKey = 639276723623812521L;
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdBashTemplatedName>
        {
            /// <summary>
            /// Seeded from the origin's Name, and null for a fresh builder until it is set.
            /// </summary>
            private SqlIdent name;

            public Builder(TdBashTemplatedName origin = null) : base(origin)
            {
	            if (origin != null)
	            {
	                this.name = origin.Name;
	            }
            }

            public override int TypeId => TdConstants.BashTemplatedName;

            public SqlIdent Name
            {
                get => this.name;
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null name
                    // makes BuildImpl's Copy fall back to the origin's Name: a builder on node N
                    // given Name = null builds a copy still named N.Name.
                    if (Origin == null && value == null)
                    {
                        throw new System.ArgumentNullException("value", "Name value can't be null.");
                    }
                    this.name = value;
                    SetModified();
                }
            }
            protected override TdBashTemplatedName BuildImpl()
            {
                if (Origin != null) { return Origin.Copy(name, this.CopyTrackerToken); }
                try
                {
                     // A fresh builder whose Name was never set passes null here. Any
                     // ArgumentNullException this raises is converted by
                     // GetMissingMemberException.
                     return TdEmit.Instance.BashTemplatedName(name);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
