/*
 * Defines the syntax-tree node for a refresh option made of an On keyword and an option keyword,
 * along with its lazily created factory, its serializer and a builder. Nodes are immutable: Copy,
 * Replace and the Builder each produce a new node through OraEmit.Instance. The validating
 * constructors reject a null On or OptionKeyword before any field is assigned. The filler overload
 * used by the Serializer and the error-node constructors used by NodeFactory skip that check.
 * GetSlot, WriteChildren and CreateObject all handle the children in one order: On, then
 * OptionKeyword.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region AST CODE
    #region AST Structural Validations
    /// <summary>
    /// Extends OraRefreshElement and holds both of its children itself; no Date member is involved.
    /// </summary>
    public class OraRefreshOnOption
      : Miberia.Ora.Sql.Ast.OraRefreshElement
    {
        /// <summary>
        /// Node <c>On</c> Member.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword On;

        /// <summary>
        /// Node <c>OptionKeyword</c> Member.
        /// </summary>
        public readonly OraRefreshOnOptionKeyword OptionKeyword;

        /// <summary>
        /// The name of this node: RefreshOnOption
        /// </summary>
        public new const string
          NodeName = "RefreshOnOption";

        /// <summary>
        /// Node factory class instance
        /// </summary>
        static NodeFactory factory;

        /// <exclude/>
        const long
          uniqueKey = 639276723778444653L;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshOnOption(Miberia.AnsiSql.AST.SqlKeyword on, OraRefreshOnOptionKeyword optionKeyword)
          : this(MemberValidation(on, optionKeyword) ? on : null, optionKeyword, 0)
        {
            
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword on, OraRefreshOnOptionKeyword optionKeyword)
        {
            // On is tested first, so when both are null the exception names "On". The method
            // returns true or throws and never returns false, so the constructor's ternary always
            // forwards on.
            var emptyParamName = on == null ? "On" : optionKeyword == null ? "OptionKeyword" : null;
            if (emptyParamName != null)
            {
                throw new ArgumentNullException(emptyParamName, $"OraRefreshOnOption must not contain null members.");
            }
            return true;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshOnOption(Miberia.AnsiSql.AST.SqlKeyword on, OraRefreshOnOptionKeyword optionKeyword, int __filler)
          : base(0)
        {
            
            // The base constructor receives only 0 here, and both children are stored in this
            // class.
            this.On = on;
            OptionKeyword = optionKeyword;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        internal OraRefreshOnOption(Miberia.AnsiSql.AST.SqlKeyword on, OraRefreshOnOptionKeyword optionKeyword, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(on, optionKeyword) ? on : null, optionKeyword)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshOnOption(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword on, OraRefreshOnOptionKeyword optionKeyword)
          : base(ref locationInfo, false)
        {
            // The base receives the location with isError set to false, while the error-node
            // constructor below passes true.
            this.On = on;
            this.OptionKeyword = optionKeyword;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshOnOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshOnOption(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected internal OraRefreshOnOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected OraRefreshOnOption(PlainAtom node)
          : base(node)
        {
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.RefreshOnOption;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is On and index 1 is OptionKeyword, matching a SlotCount of 2. Any other
            // index, such as 2 or -1, throws ArgumentException.
            switch(index)
            {
            	case 0: return slot.Fill(this.On);
            	case 1: return slot.Fill(this.OptionKeyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public static new Factory<OraRefreshOnOption, Builder> Factory
          => factory ?? (factory = new NodeFactory());
        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public OraRefreshOnOption Copy(OraRefreshOnOptionKeyword optionKeyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null optionKeyword keeps the current one, and On is always reused from this node,
            // so Copy can only swap the option keyword.
            var newNode = OraEmit.Instance.CreateRefreshOnOption(On, optionKeyword ?? this.OptionKeyword);
            base.TrackCopy(newNode, trackerTokenSource); 
            return newNode;
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through ctx.Apply, so either one can be replaced. The node is
            // rebuilt through CreateRefreshOnOption rather than changed in place.
            return OraEmit.Instance.CreateRefreshOnOption(
              ctx.Apply(this.On),
              ctx.Apply(this.OptionKeyword));
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and builders seeded from an
        /// existing node. The static Factory property makes one instance on first use and reuses it
        /// afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraRefreshOnOption, Builder>
        {
            protected override OraRefreshOnOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraRefreshOnOption(ref location);
            }
            protected override OraRefreshOnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraRefreshOnOption(text);
            }

            public override Builder CreateBuilder(OraRefreshOnOption node)
            {
                return new Builder(node);
            }
        }

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : CompoundSerializer<OraRefreshOnOption>
        {
            public override long Key
            {
                get { return OraRefreshOnOption.uniqueKey; }
            }

            protected override void WriteChildren(OraRefreshOnOption node, SerializerContext ctx)
            {
                ctx.Write<Miberia.AnsiSql.AST.SqlKeyword>(node.On);
                // The order must match CreateObject, where left-to-right argument evaluation makes
                // the first ctx.Read() the On keyword and the second the option keyword.
                ctx.Write<OraRefreshOnOptionKeyword>(node.OptionKeyword);
            }

            protected override OraRefreshOnOption CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips MemberValidation, so children read from the stream
                // are not null-checked here.
                return new OraRefreshOnOption((Miberia.AnsiSql.AST.SqlKeyword) ctx.Read(), (OraRefreshOnOptionKeyword) ctx.Read(), 0);
            }
        }
        #endregion
        #region builder class

        /// <exclude/>
        [ExcludeFromCodeCoverage]
        public class Builder
          : CompoundBuilder<OraRefreshOnOption>
        {

            /// <summary>
            /// This is a plain field rather than a BaseBuilder.Member, so it has no child-builder
            /// or slot-proxy access. On has no builder field at all.
            /// </summary>
            private OraRefreshOnOptionKeyword optionKeyword;

            public Builder(OraRefreshOnOption origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the field so that an unedited builder made from an origin yields a
                    // node with the same option keyword.
                    this.optionKeyword = origin.OptionKeyword;
                }
            }

            /// <exclude/>
            public override int TypeId => OraConstants.RefreshOnOption;

            public OraRefreshOnOptionKeyword OptionKeyword
            { 
                get
                {
                    return this.optionKeyword;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, null is stored
                    // and later makes Copy fall back to the origin's own keyword, so setting null
                    // and then building gives a copy with the origin's children.
                    if(this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "OptionKeyword value can't be null.");
                    }
                    this.optionKeyword = value;
                    // The field is set by plain assignment, so SetModified is called here to flag
                    // the builder as changed.
                    SetModified();
                }
            }
            protected override OraRefreshOnOption BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy keeps the origin's On and receives this builder's keyword and
                    // copy-tracker token.
                    return this.Origin.Copy(this.optionKeyword, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the option keyword and the builder's Comments
                        // are passed to RefreshOnOption.
                        return OraEmit.Instance.RefreshOnOption(this.optionKeyword, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        //Strongly typed exceptions: it's better to know which exact Member wasn't assigned to instead of having an error regarding the whole node.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }
    #endregion

}
