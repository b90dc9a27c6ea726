/*
 * Represents an AST node holding exactly one child that is either a keyword or a property node,
 * stored as a Choice. The internal constructors reject a Choice whose Value is null and then
 * delegate to protected constructors that only assign the field; the Serializer uses the
 * unvalidated filler constructor. The single child is exposed through slot 0, while Copy, Replace
 * and the nested Builder create new nodes through OraEmit.Instance. The Builder either holds a
 * finished Choice or edits one through a lazily created ChoiceBuilder, and BuildImpl settles which
 * of the two is used.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
    public class OraPlCDeclarationSelfClauseArgument : OraCompound
    {
        /// <summary>
        /// MemberValidation checks that the Value held by this Choice is not null.
        /// </summary>
        public readonly Choice<OraKeyword, OraPlCDeclarationProperty> ArgumentOption;

        public const string NodeName = "PlCDeclarationSelfClauseArgument";
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption)
        {
            var __nullErrorMesage = argumentOption.Value is null ? nameof(ArgumentOption) : null;
            if (__nullErrorMesage is not null) 
                throw new ArgumentNullException (__nullErrorMesage, "OraPlCDeclarationSelfClauseArgument must not contain null members."); 
            return true;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClauseArgument(Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption) : this(MemberValidation(argumentOption) ? argumentOption : default, 0) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraPlCDeclarationSelfClauseArgument(Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(argumentOption) ? argumentOption : default) { }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClauseArgument (Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption, int __filler) : base (0)
        {
            this.ArgumentOption = argumentOption;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClauseArgument (ref LocationInfo locationInfo,Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption) : base (ref locationInfo, false)
        {
            this.ArgumentOption = argumentOption;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClauseArgument (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationSelfClauseArgument (Sequence<PlainAtom> text) : base (text)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraPlCDeclarationSelfClauseArgument (ref LocationInfo locationInfo) : base (ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlCDeclarationSelfClauseArgument (PlainAtom node) : base (node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlCDeclarationSelfClauseArgument;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot (int index, ref Slot slot)
        {
            // Index 0 is the only slot, and the Choice fills it itself; SlotCount must stay at 1
            // to match.
            if (index == 0) return this.ArgumentOption.Fill (ref slot);
            throw new ArgumentException ("Index out of bounds");
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        static NodeFactory factory;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraPlCDeclarationSelfClauseArgument, Builder> Factory => factory ?? (factory = new NodeFactory ());
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlCDeclarationSelfClauseArgument Copy (Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
    var result = OraEmit.Instance.CreatePlCDeclarationSelfClauseArgument (argumentOption.Kind == 0 ? this.ArgumentOption : argumentOption);
    this.TrackCopy (result, trackerTokenSource);
    return result;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace (ReplacerContext ctx) => 
    OraEmit.Instance.CreatePlCDeclarationSelfClauseArgument(
         ctx.Apply (this.ArgumentOption)
    ); 

        const long uniqueKey = 639276723780313526;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraPlCDeclarationSelfClauseArgument, Builder>
        {
          protected override OraPlCDeclarationSelfClauseArgument CreateErrorNode(ref LocationInfo location)
          {
            return new OraPlCDeclarationSelfClauseArgument(ref location);
          }

          protected override OraPlCDeclarationSelfClauseArgument CreateErrorNode(Sequence<PlainAtom> text)
          {
            return new OraPlCDeclarationSelfClauseArgument(text);
          }

          public override Builder CreateBuilder(OraPlCDeclarationSelfClauseArgument node)
          {
            return new Builder(node);
          }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export (typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraPlCDeclarationSelfClauseArgument>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren (OraPlCDeclarationSelfClauseArgument node, Zenletia.Common.Serialization.SerializerContext ctx) 
            {
              // Only the Choice is written; CreateObject reads it back with Choice.Read, so the
              // two methods must change together.
              node.ArgumentOption.Serialize (ctx); 
            }

            protected override OraPlCDeclarationSelfClauseArgument CreateObject (Zenletia.Common.Serialization.SerializerContext ctx) 
            {
                // Because of the filler constructor, a deserialized Choice is not checked for a
                // null Value.
                return new OraPlCDeclarationSelfClauseArgument 
                    (Choice<OraKeyword, OraPlCDeclarationProperty>.Read (ctx), 0); 
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlCDeclarationSelfClauseArgument>
        {
            /// <summary>
            /// The origin's Choice is taken as it is; no ChoiceBuilder exists until
            /// ArgumentOptionBuilder is first read.
            /// </summary>
            public Builder (OraPlCDeclarationSelfClauseArgument origin = null) : base (origin)
            {
                if (origin != null)
                {
                    this.argumentOption = origin.ArgumentOption;
                }
            }
            public override int TypeId => OraConstants.PlCDeclarationSelfClauseArgument;
    ChoiceBuilder<OraKeyword, OraPlCDeclarationProperty> argumentOptionBuilder = null;
/// <summary>
/// Created lazily from the current argumentOption, so edits made through it take effect only when
/// BuildImpl runs.
/// </summary>
public ChoiceBuilder<OraKeyword, OraPlCDeclarationProperty> ArgumentOptionBuilder => argumentOptionBuilder ?? (argumentOptionBuilder = CreateChoiceBuilder (argumentOption));
Choice<OraKeyword, OraPlCDeclarationProperty> argumentOption;
public Choice<OraKeyword, OraPlCDeclarationProperty> ArgumentOption { get => argumentOption; set 
                        {
                            // A null Value is rejected only when there is no origin; when an
                            // origin is set, the setter accepts it.
                            if (this.Origin == null && value.Value == null) 
                                throw new ArgumentNullException (nameof (value), "ArgumentOption value can't be null."); 
    // Clearing argumentOptionBuilder makes the newly assigned Choice take priority over any
    // earlier edits made through the old builder.
    this.argumentOption = value; this.SetModified(); argumentOptionBuilder = null; } }


            /// <summary>
            /// If a ChoiceBuilder exists, its result is built and stored back into argumentOption
            /// before use, so later reads see the built value; otherwise the stored Choice is used.
            /// With an origin the value goes through Copy, where a Kind of 0 keeps the origin's
            /// choice. Without an origin it goes to OraEmit.Instance, and an ArgumentNullException
            /// is turned into the builder's missing-member exception. Unlike the self-clause
            /// builder, no Comments are passed.
            /// </summary>
            protected override OraPlCDeclarationSelfClauseArgument BuildImpl()
            {

                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                            argumentOption: this.argumentOptionBuilder != null ? this.argumentOption = this.argumentOptionBuilder.Build() : this.argumentOption,
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
return OraEmit.Instance.PlCDeclarationSelfClauseArgument(this.argumentOptionBuilder != null ? this.argumentOption = this.argumentOptionBuilder.Build() : this.argumentOption);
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
