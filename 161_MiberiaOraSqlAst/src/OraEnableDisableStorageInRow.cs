/*
 * Builds an immutable syntax node for an enable/disable storage in row LOB parameter from four
 * keyword children. The class also provides validating constructors, slot access, Copy and
 * Replace, a node factory, a serializer and a builder. The internal constructors run
 * MemberValidation and then hand off to protected constructors that only assign the fields. The
 * serializer calls the unchecked constructor directly. GetSlot, WriteChildren and CreateObject all
 * use the same child order: EnableDisable, Storage, In, Row. The builder edits only EnableDisable
 * and produces nodes through Copy or OraEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;

namespace Miberia.Ora.Sql.Ast
{
    public class OraEnableDisableStorageInRow : OraLobParametersItem
    {
		/// <summary>
		/// The children are readonly, so any change goes through Copy, Replace or Builder, and each
		/// of these yields a new node.
		/// </summary>
		public readonly SqlEnableDisableKeyword EnableDisable;
		public readonly OraKeyword Storage;
		public readonly SqlKeyword In;
		public readonly SqlKeyword Row;

        public new const string NodeName = "EnableDisableStorageInRow";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778588782L;

        /// <summary>
        /// A constructor initializer cannot run statements, so validation is called inside the
        /// argument expression. MemberValidation either throws or returns true, so the ternary
        /// always passes enableDisable on. The trailing 0 selects the assigning overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEnableDisableStorageInRow (SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row)
			: this (MemberValidation(enableDisable, storage, @in, row) ? enableDisable : default(SqlEnableDisableKeyword), storage, @in, row, 0)
        {}

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row)
        {
            // Members are checked in declaration order, so only the first missing one is reported.
            // For example, if both Storage and Row are default, the ArgumentNullException names
            // "Storage".
            string missingMember =( (enableDisable == default(SqlEnableDisableKeyword)) ? "EnableDisable" : (storage == default(OraKeyword)) ? "Storage" : (@in == default(SqlKeyword)) ? "In" : (row == default(SqlKeyword)) ? "Row" : default(string));
            if (missingMember != null) {
                throw new ArgumentNullException(missingMember, "OraEnableDisableStorageInRow must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns the fields with no checks. The int __filler only separates this signature from
        /// the validating internal one. Serializer.CreateObject calls this constructor, so
        /// deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableStorageInRow(SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row, int __filler)
        : base(0)
        {

			EnableDisable = enableDisable;
			Storage = storage;
			In = @in;
			Row = row;
        }

        [ExcludeFromCodeCoverage]
        internal OraEnableDisableStorageInRow (SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row, ref LocationInfo locationInfo)
			: this (ref locationInfo, MemberValidation(enableDisable, storage, @in, row) ? enableDisable : default(SqlEnableDisableKeyword), storage, @in, row)
        {}

        /// <summary>
        /// Same as the filler overload, but it also hands the source location to the base and marks
        /// the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableStorageInRow(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisable, OraKeyword storage, SqlKeyword @in, SqlKeyword row)
        : base(ref locationInfo, false)
        {

			EnableDisable = enableDisable;
			Storage = storage;
			In = @in;
			Row = row;
        }

        /// <summary>
        /// Sets no fields, so all four children keep their default values; the caller decides
        /// whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableStorageInRow(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraEnableDisableStorageInRow(Sequence<PlainAtom> text)
        : base(text)
        {
        }

		/// <summary>
		/// Used by NodeFactory for error nodes. The base receives isError true, and the children
		/// stay unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraEnableDisableStorageInRow(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
		}

        [ExcludeFromCodeCoverage]
        protected OraEnableDisableStorageInRow(PlainAtom node)
        : base(node)
		{
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.EnableDisableStorageInRow; }
        }

        /// <summary>
        /// Indices 0 to 3 follow the child order and must agree with SlotCount. Any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(EnableDisable);
                case 1: return slot.Fill(Storage);
                case 2: return slot.Fill(In);
                case 3: return slot.Fill(Row);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        /// <summary>
        /// The NodeFactory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraEnableDisableStorageInRow, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only EnableDisable can be overridden; passing the default value keeps the current one.
        /// Storage, In and Row are always carried over, and TrackCopy links the result to the token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEnableDisableStorageInRow Copy( SqlEnableDisableKeyword enableDisable = default(SqlEnableDisableKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
        {
            var result =OraEmit.Instance.CreateEnableDisableStorageInRow(enableDisable == default(SqlEnableDisableKeyword) ? EnableDisable : enableDisable, Storage, In, Row);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply is run on each child in slot order, and a new node is built from the
            // results.
            return OraEmit.Instance.CreateEnableDisableStorageInRow(ctx.Apply<SqlEnableDisableKeyword>(EnableDisable), ctx.Apply<OraKeyword>(Storage), ctx.Apply<SqlKeyword>(In), ctx.Apply<SqlKeyword>(Row));
        }

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraEnableDisableStorageInRow, Builder>
		{
			protected override OraEnableDisableStorageInRow CreateErrorNode(ref LocationInfo location)
			{
				return new OraEnableDisableStorageInRow(ref location);
			}

			protected override OraEnableDisableStorageInRow CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraEnableDisableStorageInRow(text);
			}
			public override Builder CreateBuilder(OraEnableDisableStorageInRow node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: CompoundSerializer<OraEnableDisableStorageInRow>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// The write order must match the read order in CreateObject, or the casts there will
			/// get the wrong child.
			/// </summary>
			protected override void WriteChildren(OraEnableDisableStorageInRow node, SerializerContext ctx)
			{
				ctx.Write(node.EnableDisable);
				ctx.Write(node.Storage);
				ctx.Write(node.In);
				ctx.Write(node.Row);
			}

			protected override OraEnableDisableStorageInRow CreateObject(SerializerContext ctx)
			{
				return new OraEnableDisableStorageInRow((SqlEnableDisableKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<OraEnableDisableStorageInRow>
        {
			/// <summary>
			/// The builder holds only EnableDisable. Storage, In and Row come from Origin through
			/// Copy.
			/// </summary>
			SqlEnableDisableKeyword enableDisable;

            public Builder (OraEnableDisableStorageInRow origin = null)
			: base (origin)
			{
				if (origin != null)
				{
					enableDisable = origin.EnableDisable;
				}
			}

            public override int TypeId { get { return OraConstants.EnableDisableStorageInRow; } }

			public SqlEnableDisableKeyword EnableDisable
			{
				get { return enableDisable; }
				set
				{
					// A default value is rejected only when building from scratch. With an Origin,
					// a default value makes Copy keep the origin's keyword.
					if(Origin == null && value == default(SqlEnableDisableKeyword))
					{
						throw new ArgumentNullException("value", "EnableDisable value can't be null.");
					}
					enableDisable = value;
					SetModified();
				}
			}
			/// <summary>
			/// If there is an Origin, the node is copied with the edited keyword and the copy
			/// tracker token. Otherwise OraEmit receives only enableDisable and Comments, and any
			/// ArgumentNullException is turned into a missing-member exception.
			/// </summary>
			protected override OraEnableDisableStorageInRow BuildImpl()
			{
				if(Origin != null)
				{
					return Origin.Copy(enableDisable, CopyTrackerToken);
				}

				try
				{
					return OraEmit.Instance.EnableDisableStorageInRow(enableDisable, Comments);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}

			}
		}
	}
}
