namespace Miberia.Snow.Assessment.Testbed;

// One NVL/COALESCE null-substitution observed while reducing an expression. Subject names the
// statement-level anchor that carried the substitution; Expression is the default operand's
// SQL; ValueKind is the reduced operand's value category.
public sealed record NullSubstitutionRecord(string Subject, string Expression, string ValueKind);
