/*
 * Options that report an output priority, which is Medium unless an implementer overrides it.
 */
namespace Miberia.AnsiSql.AST
{
    public interface ISqlOrderSensitiveOption
    {
        OptionPriority GetOutputPriority() => OptionPriority.Medium;
    }

}
