/*
 * Builds Databricks notebook syntax nodes through one shared factory instance. Each public builder
 * makes its own leading punctuator through Instance.Punctuator: a percentage sign for magic
 * commands, or a pair of quotes for elements. It replaces a missing Python program or Scala unit
 * with one made by PyEmit or SclEmit. It then hands the parts to an internal Create method that
 * only calls the node constructor. The leaf builders Name, Punctuator and Text attach emit
 * metadata tied to DbxLanguageServices.Instance and the given comments. The Comments builders
 * start from a new Comments value and add up to four comment sequences in one call.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Scala.AST;

#pragma warning disable CS0419 // Ambiguous reference in cref attribute

namespace Snowflake.SnowConvert.Databricks.AST
{
    /// <summary>
    /// Factory for Databricks AST nodes that derives from Emit, which supplies CreateEmitMetadata.
    /// Callers reach it through the static Instance field because its constructor is private.
    /// </summary>
    public class DbxEmit : Emit
    {
        #region public

        /// <summary>
        /// Builds a magic command as a percentage punctuator followed by the name and the text. The
        /// comments go onto the percentage punctuator, so they come before the whole command. The
        /// text is passed on as given, with no fallback when it is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicCommand MagicCommand(
          DbxName name,
          DbxText text,
          Comments comments = default
        ) =>
              CreateMagicCommand(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Percentage, comments),
              name,
              text
        );

        #endregion

        #region Internal 

        /// <summary>
        /// The internal Create methods take punctuators that are already built. Code inside the
        /// assembly can use them to supply punctuators with its own comments or metadata instead of
        /// the ones the public builders make.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DbxMagicCommand CreateMagicCommand(
          DbxPunctuator percentage,
          DbxName name,
          DbxText text
        )
        {
            return new DbxMagicCommand(percentage, name, text);

        }
        #endregion

        #region public

        /// <summary>
        /// Same shape as MagicCommand, but the body is a Python program. When unit is null,
        /// PyEmit.Instance.Program(default) supplies one, so this path never passes a null program
        /// to the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicPythonCommand MagicPythonCommand(
          DbxName name,
          PyProgram unit = default,
          Comments comments = default
        ) =>
              CreateMagicPythonCommand(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Percentage, comments),
              name,
              unit ?? Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Program(default)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonCommand CreateMagicPythonCommand(
          DbxPunctuator percentage,
          DbxName name,
          PyProgram unit
        )
        {
            return new DbxMagicPythonCommand(percentage, name, unit);

        }
        #endregion

        #region public

        /// <summary>
        /// Scala counterpart of MagicPythonCommand. A null unit is replaced by
        /// SclEmit.Instance.Unit called with three default arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicScalaCommand MagicScalaCommand(
          DbxName name,
          SclUnit unit = default,
          Comments comments = default
        ) =>
              CreateMagicScalaCommand(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Percentage, comments),
              name,
              unit ?? Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Unit(default, default, default)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicScalaCommand CreateMagicScalaCommand(
          DbxPunctuator percentage,
          DbxName name,
          SclUnit unit
        )
        {
            return new DbxMagicScalaCommand(percentage, name, unit);

        }
        #endregion

        #region public

        /// <summary>
        /// Unlike the Python and Scala variants, the SQL body is plain DbxText and has no fallback,
        /// so a null unit is passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicSqlCommand MagicSqlCommand(
          DbxName name,
          DbxText unit,
          Comments comments = default
        ) =>
              CreateMagicSqlCommand(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Percentage, comments),
              name,
              unit
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicSqlCommand CreateMagicSqlCommand(
          DbxPunctuator percentage,
          DbxName name,
          DbxText unit
        )
        {
            return new DbxMagicSqlCommand(percentage, name, unit);

        }
        #endregion

        #region public

        /// <summary>
        /// Wraps a magic command between an opening and a closing quote punctuator, each built here
        /// through Instance.Punctuator with the given comments. The Python, Scala and SQL element
        /// builders below repeat this pattern for their own command types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicOtherElement MagicOtherElement(
          DbxMagicCommand command,
          Comments comments = default
        ) =>
              CreateMagicOtherElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              command,
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicOtherElement CreateMagicOtherElement(
          DbxPunctuator quote1,
          DbxMagicCommand command,
          DbxPunctuator quote2
        )
        {
            return new DbxMagicOtherElement(quote1, command, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Python counterpart of MagicOtherElement. It takes a DbxMagicPythonCommand, as made by
        /// MagicPythonCommand, and places it between two quote punctuators.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxMagicPythonElement MagicPythonElement(
          DbxMagicPythonCommand command,
          Comments comments = default
        ) =>
              CreateMagicPythonElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              command,
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicPythonElement CreateMagicPythonElement(
          DbxPunctuator quote1,
          DbxMagicPythonCommand command,
          DbxPunctuator quote2
        )
        {
            return new DbxMagicPythonElement(quote1, command, quote2);

        }
        #endregion

        #region public

        [ExcludeFromCodeCoverage]
        public DbxMagicScalaElement MagicScalaElement(
          DbxMagicScalaCommand command,
          Comments comments = default
        ) =>
              CreateMagicScalaElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              command,
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicScalaElement CreateMagicScalaElement(
          DbxPunctuator quote1,
          DbxMagicScalaCommand command,
          DbxPunctuator quote2
        )
        {
            return new DbxMagicScalaElement(quote1, command, quote2);

        }
        #endregion

        #region public

        [ExcludeFromCodeCoverage]
        public DbxMagicSqlElement MagicSqlElement(
          DbxMagicSqlCommand command,
          Comments comments = default
        ) =>
              CreateMagicSqlElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              command,
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxMagicSqlElement CreateMagicSqlElement(
          DbxPunctuator quote1,
          DbxMagicSqlCommand command,
          DbxPunctuator quote2
        )
        {
            return new DbxMagicSqlElement(quote1, command, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Puts a Python program between two quote punctuators, with no percentage sign or name,
        /// unlike the magic variants. A null program is replaced by
        /// PyEmit.Instance.Program(default).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxPythonImplicitImportsElement PythonImplicitImportsElement(
          PyProgram program = default,
          Comments comments = default
        ) =>
              CreatePythonImplicitImportsElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              program ?? Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Program(default),
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxPythonImplicitImportsElement CreatePythonImplicitImportsElement(
          DbxPunctuator quote1,
          PyProgram program,
          DbxPunctuator quote2
        )
        {
            return new DbxPythonImplicitImportsElement(quote1, program, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Scala counterpart of PythonImplicitImportsElement, filling a null unit from
        /// SclEmit.Instance.Unit(default, default, default).
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxScalaImplicitImportsElement ScalaImplicitImportsElement(
          SclUnit unit = default,
          Comments comments = default
        ) =>
              CreateScalaImplicitImportsElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              unit ?? Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Unit(default, default, default),
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxScalaImplicitImportsElement CreateScalaImplicitImportsElement(
          DbxPunctuator quote1,
          SclUnit unit,
          DbxPunctuator quote2
        )
        {
            return new DbxScalaImplicitImportsElement(quote1, unit, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Built the same way as PythonImplicitImportsElement, with quotes around a Python program
        /// and the same fallback. It yields a DbxStringPythonElement instead, so the two builders
        /// differ only in the node type they return.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxStringPythonElement StringPythonElement(
          PyProgram program = default,
          Comments comments = default
        ) =>
              CreateStringPythonElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              program ?? Snowflake.SnowConvert.Python.AST.PyEmit.Instance.Program(default),
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxStringPythonElement CreateStringPythonElement(
          DbxPunctuator quote1,
          PyProgram program,
          DbxPunctuator quote2
        )
        {
            return new DbxStringPythonElement(quote1, program, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Quoted Scala unit with the same SclEmit fallback as the other Scala builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxStringScalaElement StringScalaElement(
          SclUnit unit = default,
          Comments comments = default
        ) =>
              CreateStringScalaElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              unit ?? Snowflake.SnowConvert.Scala.AST.SclEmit.Instance.Unit(default, default, default),
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxStringScalaElement CreateStringScalaElement(
          DbxPunctuator quote1,
          SclUnit unit,
          DbxPunctuator quote2
        )
        {
            return new DbxStringScalaElement(quote1, unit, quote2);

        }
        #endregion

        #region public

        /// <summary>
        /// Quoted SQL text; as with MagicSqlCommand, a null unit gets no fallback.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxStringSqlElement StringSqlElement(
          DbxText unit,
          Comments comments = default
        ) =>
              CreateStringSqlElement(
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments),
              unit,
              Instance.Punctuator(Snowflake.SnowConvert.Databricks.AST.Punctuator.Quote, comments)
        );

        #endregion

        #region Internal 

        [ExcludeFromCodeCoverage]
        internal DbxStringSqlElement CreateStringSqlElement(
          DbxPunctuator quote1,
          DbxText unit,
          DbxPunctuator quote2
        )
        {
            return new DbxStringSqlElement(quote1, unit, quote2);

        }
        #endregion


        #region Builders

        /// <summary>
        /// Returns the value that Add produces from a freshly created Comments. Any of the four
        /// sequences may be left at its default, so a caller can supply only the positions it
        /// needs, for example only the comments above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(
          Sequence<IComment>? above = default,
          Sequence<IComment>? left = default,
          Sequence<IComment>? right = default,
          Sequence<IComment>? below = default
        )
        {
            var empty = new Comments();
            return empty.Add(above, left, right, below);
        }

        /// <summary>
        /// Overload that also hands atomText to Add together with the four position sequences.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Comments Comments(
          string atomText,
          Sequence<IComment>? above = default,
          Sequence<IComment>? left = default,
          Sequence<IComment>? right = default,
          Sequence<IComment>? below = default
        )
        {
            var empty = new Comments();
            return empty.Add(atomText, above, left, right, below);
        }

        /// <summary>
        /// Creates a name leaf whose metadata comes from CreateEmitMetadata, given
        /// DbxLanguageServices.Instance and the comments. The metadata reaches the constructor by
        /// reference. Punctuator and Text below follow the same pattern.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxName Name(string value, Comments comments = default) =>
              new DbxName(value, ref CreateEmitMetadata(
                          DbxLanguageServices.Instance,
                          comments,
                          out var md
                ));
        /// <summary>
        /// Every percentage and quote punctuator made by the public builders above is created here.
        /// A change to how punctuators get their metadata therefore affects every magic command and
        /// quoted element.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxPunctuator Punctuator(
          Punctuator kind,
          Comments comments = default
        ) =>
              new DbxPunctuator(kind, ref CreateEmitMetadata(
                          DbxLanguageServices.Instance,
                          comments,
                          out var md
                ));

        /// <summary>
        /// Text leaf, built the same way as Name. This is the type the plain magic command and the
        /// SQL builders take for their bodies.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DbxText Text(string value, Comments comments = default) =>
              new DbxText(value, ref CreateEmitMetadata(
                          DbxLanguageServices.Instance,
                          comments,
                          out var md
                ));

        #endregion

        /// <summary>
        /// Single shared factory. The public builders call Instance.Punctuator rather than using
        /// this, which is the same object, because the private constructor lets no other instance
        /// be created outside the class.
        /// </summary>
        public static readonly DbxEmit Instance = new DbxEmit();

        /// <summary>
        /// Creates a new instance of DbxEmit
        /// </summary>
        [ExcludeFromCodeCoverage]
        private DbxEmit()
        {
        }
    }
}
