/*
 * Base class for parameter-declaration nodes in the SQL tree. It holds an optional parameter name
 * and leaves the parameter type, the default-value check and copying to subclasses.
 * GetGrammarElement picks its label from the virtual GetParameterMode, so a subclass that
 * overrides the mode also changes the label.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
	using PlainToken = PlainAtom;

	[Category("DDL Content", true, false)]
	public abstract class SqlParameterDeclaration : SqlCompound, ITypedParameter, IDynamicGrammarElement, ISqlExplicitTypedNode
	{
		public readonly Option<SqlName> Name;

		public const string NodeName = "ParameterDeclaration";

		public bool AllowsDecFloatTypeInSF => false;

		public string GetParameterName()
		{
			// A parameter without a name yields an empty string instead of touching Name.Value.
			if (!Name.HasValue)
				return string.Empty;
			return Name.Value.GetName(NameFormat.Fullname);
		}

		/// <summary>
		/// The base reports DefaultMode, so GetGrammarElement returns "FORMAL PARAMETER
		/// DECLARATION" unless a subclass overrides this.
		/// </summary>
		public virtual ParameterModeKind GetParameterMode()
		{
			return ParameterModeKind.DefaultMode;
		}

		/// <summary>
		/// The base returns null, so callers must handle a parameter with no default or mode node.
		/// </summary>
		public virtual ISqlParameterDefaultValue GetDefaultValue()
		{
			return null;
		}

		public virtual ISqlParameterMode GetMode()
		{
			return null;
		}

		public string GetGrammarElement(IElementsContext elementsContext)
		{
			var mode = GetParameterMode();
			switch (mode)
			{
				case ParameterModeKind.Out:
					return "OUTPUT PARAMETER";
				case ParameterModeKind.In:
					return "IN PARAMETER";
				case ParameterModeKind.InOut:
					return "IN OUT PARAMETER";
				default:
					return "FORMAL PARAMETER DECLARATION";
			}
		}

		public abstract ISqlDataType GetParameterType();

		public abstract bool IsDefaultValue();

		[ExcludeFromCodeCoverage]
		protected abstract SqlParameterDeclaration CopyParameterDeclaration(Option<SqlName>? name,
			ICopyTrackerTokenSource trackerTokenSource);

		/// <summary>
		/// The int argument is unused here and only gives this constructor a signature of its own.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(Option<SqlName> name, int __filler): base(0)
		{
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(ref LocationInfo locationInfo, Option<SqlName> name): base(ref locationInfo, false)
		{
			Name = name;
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(Sequence<PlainToken> text): base(text)
		{
		}

		/// <summary>
		/// Unlike the constructor that takes an explicit flag, this one always marks the node as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlParameterDeclaration(PlainAtom node): base(node)
		{
		}

		/// <summary>
		/// A null name is passed unchanged to the subclass's CopyParameterDeclaration, which
		/// decides what it means.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlParameterDeclaration Copy(Option<SqlName>? name = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			return CopyParameterDeclaration(name, trackerTokenSource);
		}
	}
}
