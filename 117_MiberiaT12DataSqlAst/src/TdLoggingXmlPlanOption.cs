/*
 * An immutable syntax-tree node, derived from TdBeginQueryLoggingOption, that holds a required
 * XmlPlan keyword and an optional Verbose keyword. The constructors validate XmlPlan before
 * storing the fields. GetSlot exposes Verbose and then XmlPlan, and Copy and Replace rebuild the
 * node through TdEmit. The Serializer writes and reads the two children in that order. The Builder
 * reduces Verbose to a nullable bool, which Copy turns back into either the Verbose keyword or an
 * empty Option.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Xml.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
namespace Miberia.T12Data.Sql.Ast
{
    public class TdLoggingXmlPlanOption
        : TdBeginQueryLoggingOption
    {
        /// <summary>
        /// The Builder tracks only whether this keyword is present, not which keyword instance it
        /// is.
        /// </summary>
        public readonly Option< TdKeyword> Verbose;
        public readonly TdKeyword XmlPlan;
        /// <summary>
        /// Throws ArgumentNullException naming "XmlPlan" when it is null, and otherwise returns
        /// true so constructor initializers can validate before chaining. An empty Verbose is valid
        /// and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdKeyword xmlPlan)
        {
            string errorMissingMember = xmlPlan == null ? "XmlPlan" : null;
            if (errorMissingMember != null) throw new ArgumentNullException(errorMissingMember,  "TdLoggingXmlPlanOption must not contain null members." );
            return true;
        }
        public const string NodeName = "LoggingXmlPlanOption";
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        internal TdLoggingXmlPlanOption(Option< TdKeyword> verbose, TdKeyword xmlPlan) : this(MemberValidation(xmlPlan) ? verbose : default, xmlPlan, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdLoggingXmlPlanOption(Option< TdKeyword> verbose, TdKeyword xmlPlan, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xmlPlan) ? verbose : default, xmlPlan) { }

        /// <summary>
        /// Storing overload with no validation; the int argument only distinguishes the signature,
        /// and the Serializer relies on this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdLoggingXmlPlanOption(Option< TdKeyword> verbose, TdKeyword xmlPlan, int __filler ): base(0)
        {
            this.Verbose = verbose;
            this.XmlPlan = xmlPlan;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingXmlPlanOption(ref LocationInfo locationInfo, Option< TdKeyword> verbose, TdKeyword xmlPlan): base(ref locationInfo, false)
        {
            this.Verbose = verbose;
            this.XmlPlan = xmlPlan;
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingXmlPlanOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingXmlPlanOption(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node at a location; true marks it as an error, and Verbose and XmlPlan
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdLoggingXmlPlanOption( ref LocationInfo locationInfo ) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdLoggingXmlPlanOption(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.LoggingXmlPlanOption;
            }
        }
        
        /// <summary>
        /// Index 0 is the optional Verbose, filled through Option.Fill, and index 1 is XmlPlan. Any
        /// other index throws ArgumentException. This order must match SlotCount and the
        /// Serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if ( index == 0 )
            {
                return Verbose.Fill(ref slot);
            }
            if ( index == 1 )
            {
                return slot.Fill(XmlPlan);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Factory<TdLoggingXmlPlanOption, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// verbose has three cases: null keeps the existing Verbose Option, true builds a new
        /// Option holding Keyword.Verbose cast to TdKeyword, and false gives Option.Empty. XmlPlan
        /// is always reused, and TrackCopy links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdLoggingXmlPlanOption Copy(bool? verbose = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateLoggingXmlPlanOption(
                verbose.HasValue ? verbose.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Verbose : Option.Empty : this.Verbose, this.XmlPlan);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer context to both children and rebuilds the node from what it
            // returns.
            return TdEmit.Instance.CreateLoggingXmlPlanOption(ctx.Apply(this.Verbose), ctx.Apply(this.XmlPlan));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<TdLoggingXmlPlanOption, Builder>
        {
            protected override TdLoggingXmlPlanOption CreateErrorNode(ref LocationInfo location)
            {
                return new TdLoggingXmlPlanOption(ref location);
            }

            protected override TdLoggingXmlPlanOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdLoggingXmlPlanOption(text);
            }

            public override Builder CreateBuilder(TdLoggingXmlPlanOption node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdLoggingXmlPlanOption>
        {
            const long uniqueKey = 639276723623774685L;
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TdLoggingXmlPlanOption node, SerializerContext ctx)
            {
                node.Verbose.Serialize(ctx);
                ctx.Write(node.XmlPlan);
            }

            /// <summary>
            /// Reads the Option before the keyword, matching WriteChildren. It goes through the
            /// filler constructor, so XmlPlan is not null-checked here.
            /// </summary>
            protected override TdLoggingXmlPlanOption CreateObject(SerializerContext ctx)
            {
                return new TdLoggingXmlPlanOption(Option<TdKeyword>.Read(ctx), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder< TdLoggingXmlPlanOption>
        {
            /// <summary>
            /// Null means Verbose was never set, either from an origin or by a caller. True or
            /// false is passed as is to Copy or TdEmit.
            /// </summary>
            private bool? verbose;

            public Builder(TdLoggingXmlPlanOption origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Inside this check HasValue is always true, so an origin with Verbose stores
                    // true. An origin without it leaves the field null rather than false.
                    if (origin.Verbose.HasValue) { this.verbose = origin.Verbose.HasValue; }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdConstants.LoggingXmlPlanOption;
                }
            }
            
            public bool? Verbose
            {
                get
                {
                    return this.verbose;
                }
                
                // SetModified records that the builder changed, after the new flag is stored.
                set
                {
                    this.verbose = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, Copy maps null to the origin's own Verbose, true to the keyword and
            /// false to none. Without an origin, TdEmit.LoggingXmlPlanOption receives the flag and
            /// Comments, and any ArgumentNullException is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override TdLoggingXmlPlanOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.verbose, this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.LoggingXmlPlanOption(
                        this.verbose,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
