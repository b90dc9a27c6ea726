/*
 * Builds matcher objects for Databricks notebook AST nodes, one factory method per node kind. Each
 * method wraps the given property matchers in the matching MatcherProcessor type. Command matchers
 * pair a name matcher with a text or unit matcher. Element matchers take a single command, program
 * or unit matcher.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Databricks.AST.AMG;

/// <summary>
/// Factory for constructing AST matcher instances.
/// </summary>
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{

    /// <summary>
    /// Creates the matcher for a plain magic command. It uses a text matcher as its second part,
    /// while the language-specific command matchers below use a unit matcher. Every method here is
    /// virtual, so a subclass can replace how any single matcher is built.
    /// </summary>
    public virtual IMatcher CreateDbxMagicCommandMatcher(IMatcher NamePropMatcher, IMatcher TextPropMatcher)
        => new MatcherProcessor.DbxMagicCommandMatcher(NamePropMatcher, TextPropMatcher);
    public virtual IMatcher CreateDbxMagicPythonCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxMagicPythonCommandMatcher(NamePropMatcher, UnitPropMatcher);
    public virtual IMatcher CreateDbxMagicScalaCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxMagicScalaCommandMatcher(NamePropMatcher, UnitPropMatcher);
    public virtual IMatcher CreateDbxMagicSqlCommandMatcher(IMatcher NamePropMatcher, IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxMagicSqlCommandMatcher(NamePropMatcher, UnitPropMatcher);
    /// <summary>
    /// Each magic element matcher receives only a matcher for the element's command property, with
    /// one element matcher per command type.
    /// </summary>
    public virtual IMatcher CreateDbxMagicOtherElementMatcher(IMatcher CommandPropMatcher)
        => new MatcherProcessor.DbxMagicOtherElementMatcher(CommandPropMatcher);
    public virtual IMatcher CreateDbxMagicPythonElementMatcher(IMatcher CommandPropMatcher)
        => new MatcherProcessor.DbxMagicPythonElementMatcher(CommandPropMatcher);
    public virtual IMatcher CreateDbxMagicScalaElementMatcher(IMatcher CommandPropMatcher)
        => new MatcherProcessor.DbxMagicScalaElementMatcher(CommandPropMatcher);
    public virtual IMatcher CreateDbxMagicSqlElementMatcher(IMatcher CommandPropMatcher)
        => new MatcherProcessor.DbxMagicSqlElementMatcher(CommandPropMatcher);
    /// <summary>
    /// The Python implicit imports matcher is given a program matcher, whereas the Scala one below
    /// is given a unit matcher.
    /// </summary>
    public virtual IMatcher CreateDbxPythonImplicitImportsElementMatcher(IMatcher ProgramPropMatcher)
        => new MatcherProcessor.DbxPythonImplicitImportsElementMatcher(ProgramPropMatcher);
    public virtual IMatcher CreateDbxScalaImplicitImportsElementMatcher(IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxScalaImplicitImportsElementMatcher(UnitPropMatcher);
    /// <summary>
    /// The Python string element matcher also works on a program property, while the Scala and SQL
    /// string matchers work on a unit property.
    /// </summary>
    public virtual IMatcher CreateDbxStringPythonElementMatcher(IMatcher ProgramPropMatcher)
        => new MatcherProcessor.DbxStringPythonElementMatcher(ProgramPropMatcher);
    public virtual IMatcher CreateDbxStringScalaElementMatcher(IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxStringScalaElementMatcher(UnitPropMatcher);
    public virtual IMatcher CreateDbxStringSqlElementMatcher(IMatcher UnitPropMatcher)
        => new MatcherProcessor.DbxStringSqlElementMatcher(UnitPropMatcher);

}
