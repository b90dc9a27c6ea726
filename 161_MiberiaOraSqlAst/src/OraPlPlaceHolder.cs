/*
 * Defines the syntax tree node for a host-variable placeholder used as an assignment target. It is
 * made of a required host variable, an optional INDICATOR keyword and an optional indicator
 * variable. Only the host variable is checked for null, and it is the only name
 * GetAssignedVariableNames reports. The optional parts are stored as Option values, which GetSlot,
 * Replace and the serializer handle through Fill, Apply and Serialize/Read, always in the order
 * host variable, indicator, indicator variable. Copy takes the keyword as a nullable bool (null
 * keeps it, true adds it, false removes it), and the nested Builder keeps that same form when it
 * rebuilds through OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public partial class OraPlPlaceHolder : OraPlAssignStatementTarget
    {
        public readonly SqlHostParameterName HostVariable;

        /// <summary>
        /// Present when the INDICATOR keyword is present. When Copy is given true, it builds this
        /// from the shared Keyword.Indicator value rather than keeping an original token.
        /// </summary>
        public readonly Option<SqlKeyword> Indicator;

        /// <summary>
        /// Optional indicator variable. This class does not require its presence to match
        /// Indicator's, so either part may appear without the other.
        /// </summary>
        public readonly Option<SqlHostParameterName> IndicatorVariable;

        public const string NodeName = "PlPlaceHolder";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723780430480L;

        /// <summary>
        /// Yields only the host variable. The indicator variable is never reported, so callers
        /// enumerating assignment targets see exactly one name.
        /// </summary>
        public override IEnumerable<ISqlName> GetAssignedVariableNames()
        {
            yield return HostVariable;
        }

        /// <summary>
        /// Validated constructor. Only hostVariable is checked, inside the chaining argument, so a
        /// null throws before the base constructor runs. The Option members pass through unchecked,
        /// and the trailing 0 selects the assigning overload.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        internal OraPlPlaceHolder([NotNull] SqlHostParameterName hostVariable, Option<SqlKeyword> indicator, Option<SqlHostParameterName> indicatorVariable)
                    : this(
                        MemberValidation(
                            hostVariable) ? hostVariable : default,
                        indicator, indicatorVariable, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlHostParameterName hostVariable)
        {
            var memberName =
                hostVariable is null ? nameof(HostVariable) :
                null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlPlaceHolder must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigning constructor without checks, used after validation and by
        /// Serializer.CreateObject. The int parameter only separates its signature from the
        /// internal overload.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPlaceHolder([NotNull] SqlHostParameterName hostVariable, Option<SqlKeyword> indicator, Option<SqlHostParameterName> indicatorVariable, int __filler)
            : base(0)
        {
            HostVariable = hostVariable;
            Indicator = indicator;
            IndicatorVariable = indicatorVariable;
        }

        /// <summary>
        /// Location-recording counterpart of the validated constructor. It forwards to the
        /// location-taking assigning constructor, which passes false as the error flag.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        internal OraPlPlaceHolder([NotNull] SqlHostParameterName hostVariable, Option<SqlKeyword> indicator, Option<SqlHostParameterName> indicatorVariable, ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(
                    hostVariable) ? hostVariable : default,
                indicator, indicatorVariable)
        {
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPlaceHolder(ref LocationInfo locationInfo, [NotNull] SqlHostParameterName hostVariable, Option<SqlKeyword> indicator, Option<SqlHostParameterName> indicatorVariable)
            : base(ref locationInfo, false)
        {
            HostVariable = hostVariable;
            Indicator = indicator;
            IndicatorVariable = indicatorVariable;
        }

        /// <summary>
        /// Leaves all members at their defaults; isError decides whether the node is marked as an
        /// error.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPlaceHolder(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text, used by NodeFactory. Its members keep their defaults.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected internal OraPlPlaceHolder([NotNull] Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node at a location with the error flag set to true; NodeFactory.CreateErrorNode
        /// uses it.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected internal OraPlPlaceHolder(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected OraPlPlaceHolder(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlPlaceHolder;

        /// <summary>
        /// Slot 0 is the host variable. Slots 1 and 2 are filled by the Option values themselves,
        /// so an absent part is handled by Option.Fill and not here. Indexes outside 0 to 2 throw,
        /// so keep this switch in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(HostVariable);
                case 1:
                    return Indicator.Fill(ref slot);
                case 2:
                    return IndicatorVariable.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// Gets the factory used to create <see cref="OraPlPlaceHolder"/> nodes and builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraPlPlaceHolder, OraPlPlaceHolder.Builder> Factory { get => factory ?? (factory = new NodeFactory()); }

        /// <summary>
        /// Copies this <see cref="OraPlPlaceHolder"/> node replacing the specified members.
        /// </summary>
        [return: NotNull]
        [ExcludeFromCodeCoverage]
        public OraPlPlaceHolder Copy(SqlHostParameterName hostVariable = null, bool? indicator = default, Option<SqlHostParameterName>? indicatorVariable = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null hostVariable keeps HostVariable. A null indicator keeps Indicator, true gives
            // an option holding Keyword.Indicator, and false gives Option.Empty. A null
            // indicatorVariable keeps IndicatorVariable; otherwise its value, which may itself be
            // empty, replaces it. For example, Copy(indicator: false) drops the keyword but keeps
            // any indicator variable.
            var result = OraEmit.Instance.CreatePlPlaceHolder(hostVariable ?? HostVariable, indicator is object ? indicator.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Indicator : Option.Empty : Indicator, indicatorVariable is object ? indicatorVariable.Value : IndicatorVariable);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [return: NotNull]
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs every member, including both options, through the replacer context and builds a
            // new node from the results.
            return OraEmit.Instance.CreatePlPlaceHolder(ctx.Apply(HostVariable), ctx.Apply(Indicator), ctx.Apply(IndicatorVariable));
        }

        /// <summary>
        /// Factory producing <see cref="OraPlPlaceHolder"/> nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlPlaceHolder, OraPlPlaceHolder.Builder>
        {
            #region Factory

            protected override OraPlPlaceHolder CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlPlaceHolder(ref location);
            }

            protected override OraPlPlaceHolder CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlPlaceHolder(text);
            }

            public override OraPlPlaceHolder.Builder CreateBuilder(OraPlPlaceHolder node)
            {
                // The builder is seeded from the given node, as its constructor shows.
                return new OraPlPlaceHolder.Builder(node);
            }

            #endregion
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlPlaceHolder>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;

            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraPlPlaceHolder node, SerializerContext ctx)
            {
                // The host variable is written as a child node, while each option serializes
                // itself. CreateObject reads them back in this same order.
                ctx.Write(node.HostVariable);
                node.Indicator.Serialize(ctx);
                node.IndicatorVariable.Serialize(ctx);
            }

            [return: NotNull]
            [ExcludeFromCodeCoverage]
            protected override OraPlPlaceHolder CreateObject(SerializerContext ctx)
            {
                // Reads in WriteChildren order, using Option<T>.Read for the optional parts, then
                // uses the assigning constructor, which skips MemberValidation.
                return new OraPlPlaceHolder(
                        (SqlHostParameterName)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlHostParameterName>.Read(ctx), 0);
            }
        }
    }

    public partial class OraPlPlaceHolder
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlPlaceHolder>
        {
            private Member<SqlHostParameterName> hostVariable;

            /// <summary>
            /// A plain nullable bool rather than a Member, because the keyword has no child node to
            /// edit. The constructor only ever sets it to true; otherwise it stays null until the
            /// setter changes it.
            /// </summary>
            private bool? indicator;

            /// <summary>
            /// Unlike hostVariable, its setter accepts null, since this part is optional.
            /// </summary>
            private Member<SqlHostParameterName> indicatorVariable;

            public Builder(OraPlPlaceHolder origin = default)
                : base(origin)
            {
                if (origin is object)
                {
                    this.hostVariable.Value = origin.HostVariable;
                    // Copies only the keyword's presence. Inside this branch HasValue is true, so
                    // indicator becomes true. Otherwise it stays null, and BuildImpl then passes
                    // null to Copy, which keeps the origin's empty Indicator.
                    if (origin.Indicator.HasValue)
                    {
                        this.indicator = origin.Indicator.HasValue;
                    }
                    // Unwraps the option so the builder holds the bare variable. An absent
                    // variable leaves the member unset.
                    if (origin.IndicatorVariable.HasValue)
                    {
                        this.indicatorVariable.Value = origin.IndicatorVariable.Value;
                    }
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => OraConstants.PlPlaceHolder;

            public SqlHostParameterName HostVariable
            {
                get
                {
                    return this.hostVariable.Value;
                }

                set
                {
                    // Rejects null when it is assigned, since the host variable is the one
                    // required part.
                    this.hostVariable.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"HostVariable value can't be null."), this);
                }
            }

            public TBuilder GetHostVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlHostParameterName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.hostVariable);
            }

            public void SetHostVariableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlHostParameterName
            {
                this.hostVariable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlHostParameterName> GetHostVariableSlot()
            {
                // The accessor returns the field by reference, so the proxy edits this builder's
                // own member.
                return CreateMemberProxy(this, new MemberAccessor<SqlHostParameterName, Builder>(a => ref a.hostVariable));
            }

            public bool? Indicator
            {
                get
                {
                    return this.indicator;
}

                set
                {
                    this.indicator = value;
                    // Marks the builder as modified explicitly. The Member-typed properties
                    // instead pass the builder to SetValue.
                    SetModified();
}
            }

            public SqlHostParameterName IndicatorVariable
            {
                get
                {
                    return this.indicatorVariable.Value;
                }

                set
                {
                    // No null check here, so the indicator variable can be cleared.
                    this.indicatorVariable.SetValue(value, this);
                }
            }

            public TBuilder GetIndicatorVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlHostParameterName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.indicatorVariable);
            }

            public void SetIndicatorVariableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlHostParameterName
            {
                this.indicatorVariable.SetBuilder(builder, this);
            }

            public MemberProxy<SqlHostParameterName> GetIndicatorVariableSlot()
            {
                // Same by-reference accessor pattern as GetHostVariableSlot, for the indicator
                // variable.
                return CreateMemberProxy(this, new MemberAccessor<SqlHostParameterName, Builder>(a => ref a.indicatorVariable));
            }

            [return: NotNull]
            [ExcludeFromCodeCoverage]
            protected override OraPlPlaceHolder BuildImpl()
            {
                var node = Origin;
                if (node is object)
                {
                    // With an origin, a null indicator keeps the origin's keyword. The indicator
                    // variable is always passed as a new option built from the child builder's
                    // result or the stored value, so it replaces the origin's and never goes
                    // through Copy's keep-on-null path.
                    return node.Copy(
                                hostVariable.GetValue(),
                                indicator,
                                Option.New(this.indicatorVariable.Builder?.Build() ?? this.indicatorVariable.Value), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the raw bool? and the bare indicator variable, which
                        // may be null, go to OraEmit with the builder's comments. An
                        // ArgumentNullException thrown there is rethrown as the builder's
                        // missing-member exception.
                        return OraEmit.Instance.PlPlaceHolder(hostVariable.GetValue(), indicator, this.indicatorVariable.Builder?.Build() ?? this.indicatorVariable.Value, Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
