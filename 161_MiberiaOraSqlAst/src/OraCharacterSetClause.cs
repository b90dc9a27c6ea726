using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.Diagnostics;

namespace Miberia.Ora.Sql.Ast
{
	[DebuggerNonUserCodeAttribute]
	[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
	public class OraCharacterSetClause
		: Miberia.Ora.Sql.Ast.OraCompound,
			Miberia.Ora.Sql.Ast.IOraLobfileAttr
	{
 		public readonly Miberia.Ora.Sql.Ast.OraKeyword Characterset;
 		public readonly Miberia.AnsiSql.AST.SqlOperator Equal;
 		public readonly Miberia.AnsiSql.AST.SqlCharacterSet CharacterSetClause;

		public const string NodeName = "CharacterSetClause";
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static NodeFactory factory;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private const System.Int64 uniqueKey = 639276723778511818;

		[DebuggerNonUserCodeAttribute]
		internal OraCharacterSetClause(Miberia.Ora.Sql.Ast.OraKeyword characterset, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause)
		: this(MemberValidation(characterset, equal, characterSetClause) ? characterset : null, equal, characterSetClause, 0) { }

		[DebuggerNonUserCodeAttribute]
		private static bool MemberValidation(Miberia.Ora.Sql.Ast.OraKeyword characterset, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause)
		{
			var memberNullName = characterset == null ? "Characterset" : equal == null ? "Equal" : characterSetClause == null ? "CharacterSetClause" : null;
			if (memberNullName != null)
			{
				throw new ArgumentNullException(memberNullName, $"OraCharacterSetClause must not contain null members.");
			}
			return true;
		}

		[DebuggerNonUserCodeAttribute]
		protected OraCharacterSetClause(Miberia.Ora.Sql.Ast.OraKeyword characterset, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause, int __filler) 
			:base(0)
		{
			Characterset = characterset;
			Equal = equal;
			CharacterSetClause = characterSetClause;
		}

		[DebuggerNonUserCodeAttribute]
		internal OraCharacterSetClause(Miberia.Ora.Sql.Ast.OraKeyword characterset, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause, ref LocationInfo locationInfo)
		: this (ref locationInfo, MemberValidation(characterset, equal, characterSetClause) ? characterset : null, equal, characterSetClause) { }

		[DebuggerNonUserCodeAttribute]
		protected OraCharacterSetClause(ref LocationInfo locationInfo, Miberia.Ora.Sql.Ast.OraKeyword characterset, Miberia.AnsiSql.AST.SqlOperator equal, Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause)
			:base(ref locationInfo,
				false)
		{
			Characterset = characterset;
			Equal = equal;
			CharacterSetClause = characterSetClause;
		}

		[DebuggerNonUserCodeAttribute]
		protected OraCharacterSetClause(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{}

		[DebuggerNonUserCodeAttribute]
		protected internal OraCharacterSetClause(Sequence<PlainAtom> text)
			: base (text) { }

		[DebuggerNonUserCodeAttribute]
		protected internal OraCharacterSetClause(ref LocationInfo locationInfo)
			: base (ref locationInfo, true) { }

		[DebuggerNonUserCodeAttribute]
		protected OraCharacterSetClause(PlainAtom node)
			: base(node) { }

		[DebuggerNonUserCodeAttribute]
		protected override int AstType { get => OraConstants.CharacterSetClause; }

		[DebuggerNonUserCodeAttribute]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Characterset);
				case 1:
					return slot.Fill(Equal);
				case 2:
					return slot.Fill(CharacterSetClause);
				default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[DebuggerNonUserCodeAttribute]
		protected override int SlotCount { get => 3; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public static Factory<OraCharacterSetClause, Builder> Factory
		{
			get => factory ?? (factory = new NodeFactory());
		}

		public Miberia.Ora.Sql.Ast.OraCharacterSetClause Copy(
			Miberia.AnsiSql.AST.SqlCharacterSet characterSetClause = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
			var result = OraEmit.Instance.CreateCharacterSetClause(Characterset, Equal, characterSetClause == null ? CharacterSetClause : characterSetClause);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateCharacterSetClause(
				ctx.Apply(Characterset), ctx.Apply(Equal), ctx.Apply(CharacterSetClause));
		}

		private class NodeFactory : Factory<OraCharacterSetClause, Builder>
		{
			protected override OraCharacterSetClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraCharacterSetClause(ref location);
			}

			protected override OraCharacterSetClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraCharacterSetClause(text);
			}

			public override Builder CreateBuilder(OraCharacterSetClause node)
			{
				return new Builder(node);
			}
		}

		[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer
			: Compound.CompoundSerializer<OraCharacterSetClause>
		{
			public override long Key { get => OraCharacterSetClause.uniqueKey; }

			protected override void WriteChildren(OraCharacterSetClause node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				 ctx.Write<Miberia.Ora.Sql.Ast.OraKeyword>(node.Characterset); 
				 ctx.Write<Miberia.AnsiSql.AST.SqlOperator>(node.Equal); 
				 ctx.Write<Miberia.AnsiSql.AST.SqlCharacterSet>(node.CharacterSetClause); 
			}

			protected override OraCharacterSetClause CreateObject(
				Zenletia.Common.Serialization.SerializerContext ctx)
			{
				return new OraCharacterSetClause((Miberia.Ora.Sql.Ast.OraKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlOperator)ctx.Read(), (Miberia.AnsiSql.AST.SqlCharacterSet)ctx.Read(), 0);
			}
		}

		[GeneratedCode("Miberia.Common.AST.Generator", "1.0.0.0")]
		public class Builder
			: CompoundBuilder<OraCharacterSetClause>
		{
			#region members and construction
			private Member<Miberia.AnsiSql.AST.SqlCharacterSet> characterSetClause;

			public Builder(OraCharacterSetClause origin = null)
				: base(origin)
			{
				if (origin != null)
				{
					characterSetClause.Value = origin.CharacterSetClause;
				}
			}

			public override int TypeId => OraConstants.CharacterSetClause;
			#endregion

			#region properties
			public Miberia.AnsiSql.AST.SqlCharacterSet CharacterSetClause
			{
				get => characterSetClause.Value;
				set => characterSetClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"CharacterSetClause value can't be null."), this);
			}

			#region TBuilder CharacterSetClauseBuilder<TNode,TBuilder> CharacterSetClauseBuilder, SetCharacterSetClauseBuilder
			public TBuilder GetCharacterSetClauseBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Miberia.AnsiSql.AST.SqlCharacterSet
				where TBuilder: BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<Miberia.AnsiSql.AST.SqlCharacterSet, TNode, TBuilder>(factory, ref characterSetClause);
			}

			public void SetCharacterSetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlCharacterSet
			{
				characterSetClause.SetBuilder(builder, this);
			}

			public MemberProxy<Miberia.AnsiSql.AST.SqlCharacterSet> GetCharacterSetClauseSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.characterSetClause);
			}

			#endregion
			#endregion
			protected override OraCharacterSetClause BuildImpl()
			{
				var origin = Origin;
				if (origin != null)
				{
					return origin.Copy(
						characterSetClause: characterSetClause.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					return OraEmit.Instance.CharacterSetClause(
						characterSetClause: characterSetClause.GetValue(),
						comments: Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
