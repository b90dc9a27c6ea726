using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Represents a positional binding entry in a DYNAMIC_SQL(...) call.
    /// Entries are either value bindings (named or positional) or output markers (OUTPUT / OUT).
    /// </summary>
    public readonly struct DynamicSqlParameterBinding
    {
        /// <summary>
        /// Value is expected to be set for output markers as well, holding the placeholder
        /// expression.
        /// </summary>
        public DynamicSqlParameterBinding(Option<SqlName> name, SqlExpr value, bool isOutput)
        {
            Name = name;
            Value = value;
            IsOutput = isOutput;
        }

        /// <summary>
        /// The parameter name for named bindings (e.g., <c>@p1</c>); <c>None</c> for positional bindings.
        /// </summary>
        public Option<SqlName> Name { get; }

        /// <summary>
        /// The value expression for this binding (the output placeholder expression when <see cref="IsOutput"/> is true).
        /// </summary>
        public SqlExpr Value { get; }

        /// <summary>
        /// True when the binding is an OUTPUT / OUT marker.
        /// </summary>
        public bool IsOutput { get; }
    }
}
