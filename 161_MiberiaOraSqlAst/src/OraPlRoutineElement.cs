/*
 * Forms the abstract base for PL/SQL routine elements, which carry a required heading, a required
 * list of property clauses and an optional routine body. Each constructor reads a static token
 * before doing anything else, so OraLanguageServices has provided it before any instance exists.
 * Copying goes through an abstract method that each subclass implements, and language services are
 * tied to the shared Ora singleton.
 */
using Zenletia.Common.AST;
using TypeDefinition = Zenletia.Common.Nil;
using BooleanTypeDefinition = Zenletia.Common.Nil;
using IntegerTypeDefinition = Zenletia.Common.Nil;
using RealTypeDefinition = Zenletia.Common.Nil;
using StringTypeDefinition = Zenletia.Common.Nil;
using TimeTypeDefinition = Zenletia.Common.Nil;
using DateTimeTypeDefinition = Zenletia.Common.Nil;
using IntervalTypeDefinition = Zenletia.Common.Nil;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;



using Miberia.AnsiSql.AST;


#pragma warning disable 162 //Unreachable code
#pragma warning disable 168 //Unused local variable
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	///  Oracle PL/SQL Routine Element
	///<para>
	///Routine is:<br/> -*- Heading -*-^[-*- PropertyClause -*-](-*- RoutineBody -*-)<br/>
	///</para>
	///</summary>
    public abstract class OraPlRoutineElement : SqlCompound, ISqlDeclarationItem, ISqlTopLevelStatement
    {
        public readonly OraPlRoutineHeading Heading;
        public readonly Sequence<IOraPropertyClause> Properties;
        public readonly Option<SqlRoutineBody> RoutineBody;
		public const string NodeName = "PlRoutineElement";
        /// <summary>
        /// Each constructor reads this field so that its static initializer, and therefore
        /// OraLanguageServices.InitToken, has run before the node is built.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected abstract OraPlRoutineElement CopyPlRoutineElement(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody>? routineBody, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
		/// <summary>
		/// Virtual, so subclasses can return a heading other than the stored field.
		/// </summary>
		public virtual OraPlRoutineHeading GetHeading()
		{
			return Heading;
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(
                OraPlRoutineHeading heading,
                Sequence<IOraPropertyClause> properties,
                Option<SqlRoutineBody> routineBody,
                int __filler
            ) :
            base(0)
        {
            _ = InitToken;

			Heading = heading;
			Properties = properties;
			RoutineBody = routineBody;
			// These checks run only in builds with DEBUG defined; other builds store a null
			// heading or property list without complaint.
			System.Diagnostics.Debug.Assert((Heading is not null));
			
			System.Diagnostics.Debug.Assert((Properties is not null));
			
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(
                ref LocationInfo locationInfo,
                OraPlRoutineHeading heading,
                Sequence<IOraPropertyClause> properties,
                Option<SqlRoutineBody> routineBody
            ) :
            base(ref locationInfo, false)
        {
            _ = InitToken;

			Heading = heading;
			Properties = properties;
			RoutineBody = routineBody;
			System.Diagnostics.Debug.Assert((Heading is not null));
			
			System.Diagnostics.Debug.Assert((Properties is not null));
			
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

#pragma warning restore 612

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraPlRoutineElement(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraPlRoutineElement Copy(OraPlRoutineHeading heading = null, Sequence<IOraPropertyClause> properties = null, Option<SqlRoutineBody>? routineBody = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Unlike the sealed node types, this class cannot construct itself, so the work is
            // passed to the concrete subclass.
            return CopyPlRoutineElement(heading, properties, routineBody, trackerTokenSource);
        }

        /// <summary>
        ///  Application wide singleton; container class of all methods that operate specifically on this language.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => Miberia.Ora.Sql.Ast.OraLanguageServices.Instance;
    } // OraPlRoutineElement
} // namespace
