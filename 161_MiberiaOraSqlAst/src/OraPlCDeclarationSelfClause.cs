/*
 * Represents a parsed clause as an immutable AST node made of a required keyword and an optional
 * argument node. The internal constructors check that the keyword is non-null and then delegate to
 * protected constructors that only assign fields, and the Serializer calls one of those
 * unvalidated constructors directly. Tree walkers reach the two children through GetSlot and
 * SlotCount. Copy, Replace and the nested Builder produce new instances through OraEmit.Instance
 * instead of changing this one. The Serializer writes and reads the children in one fixed order,
 * identified by uniqueKey.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationSelfClause : OraCompound
    {
        /// <summary>
        /// Required child; the validating constructors throw ArgumentNullException when it is null.
        /// </summary>
        public readonly OraKeyword Self;
        /// <summary>
        /// Optional child; MemberValidation does not check it, so an Option without a value is a
        /// valid state.
        /// </summary>
        public readonly Option<OraPlCDeclarationSelfClauseArgument> Argument;

        public const string NodeName = "PlCDeclarationSelfClause";
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClause (OraKeyword self, Option<OraPlCDeclarationSelfClauseArgument> argument) : this (MemberValidation (self) ? self : default, argument, 0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(OraKeyword self)
        {
            var __nullErrorMesage = self is null ? nameof(Self) : null;
            if (__nullErrorMesage is not null) 
                throw new ArgumentNullException (__nullErrorMesage, "OraPlCDeclarationSelfClause must not contain null members."); 
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClause (OraKeyword self, Option<OraPlCDeclarationSelfClauseArgument> argument, int __filler) : base (0)
        {
            this.Self = self;
            this.Argument = argument;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClause (OraKeyword self, Option<OraPlCDeclarationSelfClauseArgument> argument, ref LocationInfo locationInfo) : this (ref locationInfo, MemberValidation(self) ? self : default, argument)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClause (ref LocationInfo locationInfo,OraKeyword self, Option<OraPlCDeclarationSelfClauseArgument> argument) : base (ref locationInfo, false)
        {
            this.Self = self;
            this.Argument = argument;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClause (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationSelfClause (Sequence<PlainAtom> text) : base (text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationSelfClause (ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClause (PlainAtom node) : base (node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlCDeclarationSelfClause;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.Self);
            if (index == 1) return this.Argument.Fill (ref slot);
            throw new ArgumentException ("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationSelfClause, Builder> Factory => factory ?? (factory = new NodeFactory ());
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCDeclarationSelfClause Copy (Option<OraPlCDeclarationSelfClauseArgument>? argument = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
    var result = OraEmit.Instance.CreatePlCDeclarationSelfClause (this.Self, argument ?? this.Argument);
    this.TrackCopy (result, trackerTokenSource);
    return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx) => 
    OraEmit.Instance.CreatePlCDeclarationSelfClause(
          ctx.Apply (this.Self), 
          ctx.Apply (this.Argument) 
    ); 

        const long uniqueKey = 639276723780311429;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlCDeclarationSelfClause, Builder>
        {
          protected override OraPlCDeclarationSelfClause CreateErrorNode(ref LocationInfo location)
          {
            return new OraPlCDeclarationSelfClause(ref location);
          }

          protected override OraPlCDeclarationSelfClause CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new OraPlCDeclarationSelfClause(text);
          }

          public override Builder CreateBuilder(OraPlCDeclarationSelfClause node)
          {
            return new Builder(node);
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationSelfClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Self then Argument; CreateObject reads them back in the same order, so the
            /// two methods must stay in step.
            /// </summary>
            protected override void WriteChildren (OraPlCDeclarationSelfClause node, Zenletia.Common.Serialization.SerializerContext ctx) 
            {
              ctx.Write (node.Self); 
              node.Argument.Serialize (ctx); 
            }

            protected override OraPlCDeclarationSelfClause CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) 
            {
                // Uses the filler constructor, so a deserialized node skips the null check on
                // Self.
                return new OraPlCDeclarationSelfClause 
                    ((OraKeyword)ctx.Read(),
                     Option<OraPlCDeclarationSelfClauseArgument>.Read (ctx), 0); 
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationSelfClause>
        {
            /// <summary>
            /// Only Argument is copied from origin, and only when it has a value; the builder holds
            /// no Self member.
            /// </summary>
            public Builder (OraPlCDeclarationSelfClause origin = null) : base (origin)
            {
                if (origin != null)
                {
                    if (origin.Argument.HasValue)
                        this.argument.Value = origin.Argument.Value;
                }
            }
            public override int TypeId => OraConstants.PlCDeclarationSelfClause;

public OraPlCDeclarationSelfClauseArgument Argument { get => argument.Value; set => argument.SetValue(value, this); }
Member<OraPlCDeclarationSelfClauseArgument> argument;
public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:OraPlCDeclarationSelfClauseArgument where TBuilder:BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder(factory, ref argument);
public OraPlCDeclarationSelfClauseArgument.Builder GetArgumentBuilder() => GetArgumentBuilder(OraPlCDeclarationSelfClauseArgument.Factory);
public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode:OraPlCDeclarationSelfClauseArgument => argument.SetBuilder(builder, this);
public MemberProxy<OraPlCDeclarationSelfClauseArgument> GetArgumentSlot() => CreateMemberProxy<Builder, OraPlCDeclarationSelfClauseArgument> (this, (Builder builder) => ref builder.argument); 



            /// <summary>
            /// With an origin, the result is a Copy of it in which a pending argument builder's
            /// output takes priority over the stored argument value. Without an origin, a fresh
            /// node is emitted from the argument and the builder's Comments, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override OraPlCDeclarationSelfClause BuildImpl()
            {

                if (this.Origin != null)
                {
                    return this.Origin.Copy
                        (argument: 
                            Option.New<OraPlCDeclarationSelfClauseArgument>((this.argument.Builder?.Build()) ?? this.argument.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try{return OraEmit.Instance.PlCDeclarationSelfClause(((this.argument.Builder?.Build()) ?? this.argument.Value),
                                Comments);
                        }
                        catch (ArgumentNullException ex) 
                        {
                            throw this.GetMissingMemberException (ex);
                        }
                }
            }
        }
    }
}
