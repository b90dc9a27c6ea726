/*
 * Represents a parenthesized node with three members: the punctuator Lpar, a Parameter that holds
 * either a storage clause or a LOB parameter-or-tablespace sequence, and the punctuator Rpar. The
 * checked constructors reject any null member through MemberValidation. The other constructors
 * store the members as given or mark the node as an error. GetSlot exposes the members in source
 * order, Copy and Replace rebuild the node through OraEmit, and the Serializer writes and reads
 * the three members in one fixed order. The Builder edits only Parameter and, when no Origin
 * exists, passes it together with the builder's comments to OraEmit.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
namespace Miberia.Ora.Sql.Ast
{
	public class OraLobStorageParameters : OraCompound
	{
		public readonly SqlPunctuator Lpar;

		/// <summary>
		/// Its Value must be non-null for checked construction, and it is the only member that Copy
		/// or the Builder can change.
		/// </summary>
		public readonly Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> Parameter;

		public readonly SqlPunctuator Rpar;

		public const string NodeName = "LobStorageParameters";

		private const long uniqueKey = 639276723778615516L;

		private static OraLobStorageParameters.NodeFactory factory = null;

		/// <summary>
		/// MemberValidation runs in the initializer before chaining to the unchecked overload.
		/// Because it throws instead of returning false, lpar is always passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLobStorageParameters(SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar) : this(MemberValidation(lpar, parameter, rpar) ? lpar : null, parameter, rpar, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		/// <summary>This node's construction requires explicit members in the definition to be non null values, except in case of error.</summary>       
		private static bool MemberValidation(SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar)
		{
			// The members are checked in the order Lpar, Parameter.Value, Rpar, and only the first
			// null one is named. For example, if both Lpar and Rpar are null, the exception names
			// only "Lpar".
			string text = (lpar == null) ? "Lpar" : (parameter.Value == null ? "Parameter" : ((rpar == null) ? "Rpar" : null));
			bool result;
			if (text != null)
			{
				throw new ArgumentNullException(text, "OraLobStorageParameters must not contain null members.");
			}
			else
			{
				result = true;
			}

			return result;
		}

		/// <summary>
		/// Unchecked overload used by the serializer; the int parameter only tells this signature
		/// apart.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraLobStorageParameters(SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar, int __filler) : base(0)
		{
			Lpar = lpar;
			Parameter = parameter;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		internal OraLobStorageParameters(SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, parameter, rpar) ? lpar : null, parameter, rpar)
		{
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Factory method used to construct a new instance of 'OraLobStorageParameters'.</summary>       
		protected OraLobStorageParameters(ref LocationInfo locationInfo, SqlPunctuator lpar, Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter, SqlPunctuator rpar) : base(ref locationInfo, false)
		{
			Lpar = lpar;
			Parameter = parameter;
			Rpar = rpar;
		}

		[ExcludeFromCodeCoverage]
		protected OraLobStorageParameters(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Factory method used to construct a new lexical error node with given characters.</summary>       
		protected internal OraLobStorageParameters(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Marks the node as an error at the given location and leaves all three members at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraLobStorageParameters(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected OraLobStorageParameters(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LobStorageParameters;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slots follow source order: slot 0 is Lpar, slot 1 is the alternative held by
			// Parameter, and slot 2 is Rpar. SlotCount is 3, and any other index throws.
			switch (index)
			{
			case 0:
				return slot.Fill(Lpar);
			case 1:
				return Parameter.Fill(ref slot);
			case 2:
				return slot.Fill(Rpar);
			default:
				throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraLobStorageParameters, OraLobStorageParameters.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new OraLobStorageParameters.NodeFactory());
			}
		}

		[ExcludeFromCodeCoverage]
		/// <summary>Creates a new node equal to this one, replacing given members with new values. Null arguments are interpreted as
		/// requests to just copy the current node's corresponding member.</summary>
		public OraLobStorageParameters Copy(Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter = default(Choice<OraStorageClause, OraLobParameterOrTablespaceSeq>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Lpar and Rpar are always carried over from this node, and a Parameter choice with
			// Kind 0 keeps the current one.
			OraLobStorageParameters result = OraEmit.Instance.CreateLobStorageParameters(Lpar, parameter.Kind == 0 ? Parameter : parameter, Rpar);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, the replacer context may substitute all three members, not just
			// Parameter.
			return OraEmit.Instance.CreateLobStorageParameters(ctx.Apply(Lpar), ctx.Apply(Parameter), ctx.Apply(Rpar));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraLobStorageParameters>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraLobStorageParameters node, SerializerContext ctx)
			{
				// The write order Lpar, Parameter, Rpar must match the read order in CreateObject;
				// if one changes, the other has to change with it.
				ctx.Write(node.Lpar);
				node.Parameter.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			protected override OraLobStorageParameters CreateObject(SerializerContext ctx)
			{
				// The two punctuators are cast back from untyped reads, and the unchecked
				// constructor skips validation.
				return new OraLobStorageParameters((SqlPunctuator)ctx.Read(), Choice<OraStorageClause, OraLobParameterOrTablespaceSeq>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLobStorageParameters, OraLobStorageParameters.Builder>
		{
			protected override OraLobStorageParameters CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobStorageParameters(ref location);
			}

			protected override OraLobStorageParameters CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobStorageParameters(text);
			}

			public override OraLobStorageParameters.Builder CreateBuilder(OraLobStorageParameters node)
			{
				return new OraLobStorageParameters.Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLobStorageParameters>
		{
			/// <summary>
			/// The builder tracks only Parameter, and any lazily created parameterBuilder takes
			/// precedence over this field at build time.
			/// </summary>
			private Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter;
			private ChoiceBuilder<OraStorageClause, OraLobParameterOrTablespaceSeq> parameterBuilder;

			public override int TypeId
			{
				get
				{
					return OraConstants.LobStorageParameters;
				}
			}

			public ChoiceBuilder<OraStorageClause, OraLobParameterOrTablespaceSeq> ParameterBuilder
			{
				get
				{
					return parameterBuilder ?? (parameterBuilder = CreateChoiceBuilder<OraStorageClause, OraLobParameterOrTablespaceSeq>(parameter));
				}
			}

			public Builder(OraLobStorageParameters origin = null) : base(origin)
			{
				if (origin != null)
				{
					parameter = origin.Parameter;
				}
			}

			public Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> Parameter
			{
				get
				{
					return parameter;
				}
				set
				{
					// A null Value is rejected only when there is no Origin. Assigning drops any
					// parameter builder, so the new value is the one that gets built.
					if (Origin == null && value.Value == null)
					{
						throw new ArgumentNullException("value", "Parameter value can't be null.");
					}

					parameter = value;
					SetModified();
					parameterBuilder = null;
				}
			}

			protected override OraLobStorageParameters BuildImpl()
			{
				// With an Origin, the result is a copy that keeps the origin's punctuators and
				// takes the built or assigned Parameter along with the copy-tracker token.
				if (Origin != null)
				{
					OraLobStorageParameters origin = Origin;
					Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> argument;
					if (parameterBuilder != null)
					{
						argument = parameter = parameterBuilder.Build();
					}
					else
					{
						argument = parameter;
					}

					return origin.Copy(argument, CopyTrackerToken);
				}
				try
				{
					OraEmit instance = OraEmit.Instance;
					Choice<OraStorageClause, OraLobParameterOrTablespaceSeq> parameter;
					if (parameterBuilder != null)
					{
						parameter = this.parameter = parameterBuilder.Build();
					}
					else
					{
						parameter = this.parameter;
					}
					// Without an Origin, OraEmit receives only Parameter and the comments gathered
					// by the base builder. An ArgumentNullException, for example from a missing
					// Parameter, is converted into a missing-member exception.
					return instance.LobStorageParameters(parameter, base.Comments);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
