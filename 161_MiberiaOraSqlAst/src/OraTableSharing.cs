using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment;
namespace Miberia.Ora.Sql.Ast
{
    //NOTE: this file is generated, not designed

    /// <summary>
    /// Represents an ORA sql table property sharing.
    /// </summary>
    #region ORA sql table property sharing syntax
    //<sql_table_property_sharing>
    //    : <sql_ora_sharing> <sql_operator:eq> <sql_ora_sharing_option>
    //    ;
    #endregion
    /// <summary>
    /// <para>
    /// This class is OraTableSharing AST Compound.
    /// </para>
    /// Represents an ORA sql table property sharing.
    /// </summary>
    public class OraTableSharing
        : OraCompound, ISqlTriggerClause, ISqlCreateTableProperty
    {
        #region Children

        ///<summary>
        ///<c>OraTableSharing.Sharing</c> AST child/external slot. Represents <c>sharing</c> of OraTableSharing.
        ///</summary>
        #region ORA sql table property sharing syntax
        //<sql_table_property_sharing>
        //    : <sql_ora_sharing:sharing> <sql_operator> <sql_ora_sharing_option>
        //    ;
        #endregion
        public readonly OraKeyword Sharing;

        ///<summary>
        ///<c>OraTableSharing.Equal</c> AST child/external slot. Represents <c>equal</c> of OraTableSharing.
        ///</summary>
        #region ORA sql table property sharing syntax
        //<sql_table_property_sharing>
        //    : <sql_ora_sharing> <sql_operator:equal> <sql_ora_sharing_option>
        //    ;
        #endregion
        public readonly SqlOperator Equal;

        ///<summary>
        ///<c>OraTableSharing.SharingOption</c> AST child/external slot. Represents <c>sharingOption</c> of OraTableSharing.
        ///</summary>
        #region ORA sql table property sharing syntax
        //<sql_table_property_sharing>
        //    : <sql_ora_sharing> <sql_operator> <sql_ora_sharing_option:sharingOption>
        //    ;
        #endregion
        public readonly OraSharingOption SharingOption;
        #endregion

        /// <summary>
        /// The name of the OraTableSharing Compound.
        /// </summary>
        public const string NodeName = "TableSharing";

        /// <summary>
        /// Produces error nodes for unparsable input and builders for existing nodes. It is reached
        /// only through the static Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTableSharing, Builder>
        {
            /// <summary>
            /// This overload marks the node as an error at the given location. No children are set.
            /// </summary>
            protected override OraTableSharing CreateErrorNode(ref LocationInfo location)
                => new OraTableSharing(ref location);

            /// <summary>
            /// This overload keeps the raw text of a fragment that could not be parsed. No children
            /// are set.
            /// </summary>
            protected override OraTableSharing CreateErrorNode(Sequence<PlainAtom> text)
                => new OraTableSharing(text);

            public override Builder CreateBuilder(OraTableSharing node)
                => new Builder(node);
        }

        /// <summary>
        /// This is filled in on first access of Factory. Two threads calling it at the same time
        /// may each create a factory, and the last assignment wins.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// This key identifies this node type in serialized streams. Changing it breaks reading of
        /// data written with the old value.
        /// </summary>
        private const long uniqueKey = 639276723778697365L;

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraTableSharing(OraKeyword sharing, SqlOperator equal, OraSharingOption sharingOption)
            : this(MemberValidation(sharing, equal, sharingOption) ? sharing : default, equal, sharingOption, 0)
        {
        }

        /// <summary>
        /// This either returns true or throws, so callers use it inside a constructor initializer
        /// to check arguments before the base constructor runs. The checks go in order, and only
        /// the first null member is named.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062: Validate arguments of public methods.")]
        [ExcludeFromCodeCoverage]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        private static bool MemberValidation(OraKeyword sharing, SqlOperator equal, OraSharingOption sharingOption)
        {
            // This casts to object so the checks compare references and skip any == operator
            // defined on the node types.
            var paramName = 
                (object)sharing == null ? "Sharing" : 
                (object)equal == null ? "Equal" : 
                (object)sharingOption == null ? "SharingOption" : 
                default;

            if (!(paramName is null))
            {
                // The parameter name reported is the member name, for example "Equal", not the
                // constructor argument name.
                throw new ArgumentNullException(paramName, "OraTableSharing must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only keeps this signature apart from the public constructor, so calls
        /// with it skip validation. The serializer relies on this when it rebuilds nodes from a
        /// stream.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801: Remove unused parameter", MessageId = "__filler")]
        [ExcludeFromCodeCoverage]
        protected OraTableSharing(OraKeyword sharing, SqlOperator equal, OraSharingOption sharingOption, int __filler)
                : base(0)
        {
            // Children are stored as given, with no null checks, so callers must pass values that
            // were already validated.
            Sharing = sharing;
            Equal = equal;
            SharingOption = sharingOption;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        internal OraTableSharing(OraKeyword sharing, SqlOperator equal, OraSharingOption sharingOption, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sharing, equal, sharingOption) ? sharing : default, equal, sharingOption)
        {
        }

        /// <summary>
        /// This is the located counterpart of the unchecked constructor. The false passed to the
        /// base class marks the node as not an error.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        [SuppressMessage("Optimization", "CONSTCOND", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected OraTableSharing(ref LocationInfo locationInfo, OraKeyword sharing, SqlOperator equal, OraSharingOption sharingOption)
            : base(ref locationInfo, false)
        {
            Sharing = sharing;
            Equal = equal;
            SharingOption = sharingOption;
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableSharing(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableSharing(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraTableSharing(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// No documentation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraTableSharing(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// This id must match the Builder's TypeId, or a builder and its node will not be paired.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.TableSharing;

        /// <summary>
        /// Slot order is Sharing, Equal, SharingOption. It matches SlotCount and the serializer's
        /// write order.
        /// </summary>
        [SuppressMessage("Optimization", "CS0162:Unreachable code detected", Justification = "This is generated code")]
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Sharing);
                case 1: return slot.Fill(Equal);
                case 2: return slot.Fill(SharingOption);
                // Valid indices run from 0 to SlotCount - 1. Any other value throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Keep this in step with the cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraTableSharing, Builder> Factory
            => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Sharing and Equal are always carried over. Only SharingOption can be replaced.
        /// </summary>
        [SuppressMessage("Design", "CA1054")]
        /// <summary>
        /// <para>
        /// <br/><c>Copy</c><br/><br/>
        /// Copy this node replacing the non-null parameters.
        /// </para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraTableSharing Copy(OraSharingOption sharingOption = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument means "keep the current value", so Copy can never clear
            // SharingOption.
            var node = OraEmit.Instance.CreateTableSharing(Sharing, Equal, sharingOption == default ? SharingOption : sharingOption);
            // This records the new node as a copy of this one, for the given tracker source if one
            // is supplied.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The replacer is applied to every child, and the node is rebuilt from the results in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
            => OraEmit.Instance.CreateTableSharing(ctx.Apply(Sharing), ctx.Apply(Equal), ctx.Apply(SharingOption));

        #region ReflectionSupport

        #endregion

		
		
		#region Serialization

        /// <summary>
        /// This is exported so the serializer registry can find it by its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraTableSharing>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraTableSharing node, SerializerContext ctx)
            {
                ctx.Write(node.Sharing);
                ctx.Write(node.Equal);
                ctx.Write(node.SharingOption);
            }

            /// <summary>
            /// The reads happen left to right, in the order they were written. The trailing default
            /// selects the unchecked constructor.
            /// </summary>
            protected override OraTableSharing CreateObject(SerializerContext ctx)
                => new OraTableSharing((OraKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (OraSharingOption)ctx.Read(), default);
        }


		#endregion

        /// <summary>
        /// This class is the <c>OraTableSharing</c> custom purpose Builder.
        /// </summary>
        /// <seealso cref="CompoundBuilder{TNode}"/>
        /// <seealso cref="IAstCompoundBuilder"/>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTableSharing>
        {
            /// <summary>
            /// This is the only member the builder holds. The fixed keyword and operator come from
            /// the emitter or the origin node.
            /// </summary>
            private BaseBuilder.Member<OraSharingOption> sharingOption;
            
            /// <summary>
            /// This method is the default constructor for Node Builders.
            /// </summary>
            /// <param name="origin">
            /// This parameter determines the origin OraTableSharing of this OraTableSharing Builder,  
            /// if it originally has one. Otherwise, it will be null.
            /// </param>
            [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
            [SuppressMessage("Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
            public Builder(OraTableSharing origin = default)
                : base(origin)
            {  
                // Without an origin, the member starts unset, and Build reports it as missing.
                if (origin != default)
                {
                  sharingOption.Value = origin.SharingOption;
                }
            }

            /// <summary>
            /// This must equal the node's AstType.
            /// </summary>
            public override int TypeId => OraConstants.TableSharing;

            /// <summary>
            /// <para>Corresponds to <c>sharingOption</c> member.</para>
            /// </summary>
            /// <exception cref="System.ArgumentNullException">The value can't be null.</exception>
            [SuppressMessage("Usage", "CA2214:Do not call overridable methods in constructors")]
            public OraSharingOption SharingOption
            {
                get { return sharingOption.Value; }
                // The setter rejects null, so a member can only be left unset by never assigning
                // it.
                set { sharingOption.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(SharingOption)} value can't be null."), this); }
            }

            /// <summary>
            /// This returns a nested builder for the member, creating it through the factory if
            /// needed.
            /// </summary>
            public TBuilder GetSharingOptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraSharingOption
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref sharingOption);

            /// <summary>
            /// This replaces the member with a builder whose result is taken when this builder is
            /// built.
            /// </summary>
            public void SetSharingOptionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraSharingOption
                => sharingOption.SetBuilder(builder, this);

            /// <summary>
            /// This exposes the member field by reference, so a proxy can read and write it in
            /// place.
            /// </summary>
            public MemberProxy<OraSharingOption> GetSharingOptionSlot()
                => CreateMemberProxy<Builder, OraSharingOption>(this, static builder => ref builder.sharingOption);

            /// <summary>
            /// Builds a can't be null OraTableSharing node based on the builder settings and values.
            /// </summary>
            /// <returns>The built OraTableSharing node.</returns>
            /// <exception cref="AggregateException">
            /// Some exceptions that occurred during the validation of the members are wrapped in an AggregateException with ArgumentException.
            /// </exception>
            /// <exception cref="InvalidOperationException">
            /// If the node wasn't created by a factory, or AST reference set was not set before this method call.
            /// </exception>
            protected override OraTableSharing BuildImpl()
            {
                // Builders started from an existing node copy it, which keeps Sharing and Equal
                // from that node.
                if (Origin != default)
                    return Origin.Copy(sharingOption.GetValue(), CopyTrackerToken);

                // A member left unset surfaces as an ArgumentNullException from the emitter.
                try
                {
                    return OraEmit.Instance.TableSharing(
                        sharingOption.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // The null error is converted to the builder's missing-member error, so
                    // callers get one error type.
                    throw GetMissingMemberException(ex);
                }
            }
		}}
}
