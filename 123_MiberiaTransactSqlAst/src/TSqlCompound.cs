using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;

namespace Miberia.Transact.Sql.Ast
{
  /// <summary>
  /// Base for the T-SQL nodes: ties them to TSqlLanguageServices and makes sure that type's static
  /// setup has run before any node exists.
  /// </summary>
  public abstract class TSqlCompound:SqlCompound, ITSqlCompound
  {
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompound(int __filler):base(0){
			// Reading InitToken forces the static constructor to run, which pulls in
			// TSqlLanguageServices.InitToken and the registration it triggers.
			_ = InitToken;
		}

      /// <summary>
      ///   <para>Constructor used to create an error node</para>
      /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompound(ref LocationInfo locationInfo, bool isError):base(ref  locationInfo, isError){
			_ = InitToken;
		}

      /// <summary>
      ///   <para>Constructor used to create an error node</para>
      /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompound(Sequence<PlainAtom> text):base(text){
			_ = InitToken;
		}

      /// <summary>
      ///   <para>Constructor used to create an error node</para>
      /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompound(ref LocationInfo locationInfo):base(ref locationInfo, true){
			_ = InitToken;
		}

      /// <summary>
      ///   <para>Constructor used to create an error node</para>
      /// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TSqlCompound(PlainAtom node):base(node){
			_ = InitToken;
		}

		public const string NodeName = "Compound";

		/// <summary>
		///   <para>
		///     Gets the factory instance that is used to create the AST elements from the syntax tree. 
		///   </para>
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return TSqlLanguageServices.Instance;
			}
		}

		/// <summary>
		///   <para>Initializes static members of the <see cref="TSqlCompound"/></para>
		/// </summary>
		static TSqlCompound()
		{
			// Copying the token creates the dependency that initializes TSqlLanguageServices
			// statics before the first node is used.
			InitToken = TSqlLanguageServices.InitToken;
		}

		/// <summary>
		///   <para>Should be added to initialization of statics to ensure partial methods (serialization registration) are run</para>
		/// </summary>
		private static readonly Nil InitToken;
	}
}
