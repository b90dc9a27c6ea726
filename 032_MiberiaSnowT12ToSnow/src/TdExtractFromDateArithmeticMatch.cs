/*
 * Carries the parts matched from an extract over date arithmetic: the date and offset expressions,
 * the extract type, a composite argument, whether the offset is an integer, a date-add part, and
 * which operand came first. It is an immutable value that is set once through the constructor or
 * init accessors, compared and hashed over all seven fields, printed in a braced name-value form,
 * and unpacked positionally by Deconstruct in constructor order.
 */
using System.Text;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public readonly struct TdExtractFromDateArithmeticMatch : IEquatable<TdExtractFromDateArithmeticMatch>
{
    /// <summary>
    /// Each field is assigned only in the constructor or an init accessor, so a value never changes
    /// after creation; default(TdExtractFromDateArithmeticMatch) leaves the references null and
    /// both flags false.
    /// </summary>
    private readonly SqlExpr dateExpr;
    private readonly SqlExpr offsetExpr;
    private readonly string extractType;
    private readonly SqlCompositeArgument compositeArgument;
    private readonly bool isIntegerOffset;
    private readonly string dateAddPart;
    private readonly bool offsetPrecedesDate;
    public TdExtractFromDateArithmeticMatch(
        SqlExpr DateExpr,
        SqlExpr OffsetExpr,
        string ExtractType,
        SqlCompositeArgument CompositeArgument,
        bool IsIntegerOffset,
        string DateAddPart,
        bool OffsetPrecedesDate) {
        this.dateExpr = DateExpr;
        this.offsetExpr = OffsetExpr;
        this.extractType = ExtractType;
        this.compositeArgument = CompositeArgument;
        this.isIntegerOffset = IsIntegerOffset;
        this.dateAddPart = DateAddPart;
        this.offsetPrecedesDate = OffsetPrecedesDate;
    }

    /// <summary>
    /// Init accessors may write the readonly backing fields, so object initializers and with
    /// expressions can replace one value while the other fields are copied over.
    /// </summary>
    public Miberia.AnsiSql.AST.SqlExpr DateExpr {
        get { return dateExpr; }
        init { dateExpr = value; }
    }

    public Miberia.AnsiSql.AST.SqlExpr OffsetExpr {
        get { return offsetExpr; }
        init { offsetExpr = value; }
    }

    public string ExtractType {
        get { return extractType; }
        init { extractType = value; }
    }

    public Miberia.AnsiSql.AST.SqlCompositeArgument CompositeArgument {
        get { return compositeArgument; }
        init { compositeArgument = value; }
    }

    public bool IsIntegerOffset {
        get { return isIntegerOffset; }
        init { isIntegerOffset = value; }
    }

    public string DateAddPart {
        get { return dateAddPart; }
        init { dateAddPart = value; }
    }

    public bool OffsetPrecedesDate {
        get { return offsetPrecedesDate; }
        init { offsetPrecedesDate = value; }
    }

    /// <summary>
    /// Produces text such as TdExtractFromDateArithmeticMatch { DateExpr = ..., OffsetPrecedesDate
    /// = False }; a null member prints as nothing because StringBuilder.Append ignores null.
    /// </summary>
    public override string ToString() {
        var builder = new StringBuilder();
        builder.Append("TdExtractFromDateArithmeticMatch");
        builder.Append(" { ");

        if (PrintMembers(builder)) {
            builder.Append(' ');
        }

        builder.Append('}');
        return builder.ToString();
    }

    /// <summary>
    /// Appends the seven members in declaration order, each after a comma except the first, and
    /// always returns true, so ToString always adds the space before the closing brace.
    /// </summary>
    private bool PrintMembers(StringBuilder builder) {
        builder.Append("DateExpr = ");
        builder.Append(dateExpr);
        builder.Append(", OffsetExpr = ");
        builder.Append(offsetExpr);
        builder.Append(", ExtractType = ");
        builder.Append(extractType);
        builder.Append(", CompositeArgument = ");
        builder.Append(compositeArgument);
        builder.Append(", IsIntegerOffset = ");
        builder.Append(isIntegerOffset.ToString());
        builder.Append(", DateAddPart = ");
        builder.Append(dateAddPart);
        builder.Append(", OffsetPrecedesDate = ");
        builder.Append(offsetPrecedesDate.ToString());
        return true;
    }

    /// <summary>
    /// Defined through == so the two operators can never disagree.
    /// </summary>
    public static bool operator !=(TdExtractFromDateArithmeticMatch left, TdExtractFromDateArithmeticMatch right) {
        return !(left == right);
    }

    public static bool operator ==(TdExtractFromDateArithmeticMatch left, TdExtractFromDateArithmeticMatch right) {
        return left.Equals(right);
    }

    /// <summary>
    /// Folds the seven field hashes in the same order Equals uses, multiplying by -1521134295
    /// before each addition; the products leave the int range and wrap under the default unchecked
    /// arithmetic. Null hashes to 0 and a bool to 1 or 0, so with every reference null,
    /// IsIntegerOffset false and OffsetPrecedesDate true, the result is 1.
    /// </summary>
    public override int GetHashCode() {
        return ((((((EqualityComparer<SqlExpr>.Default.GetHashCode(dateExpr) * -1521134295
            + EqualityComparer<SqlExpr>.Default.GetHashCode(offsetExpr)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(extractType)) * -1521134295
            + EqualityComparer<SqlCompositeArgument>.Default.GetHashCode(compositeArgument)) * -1521134295
            + EqualityComparer<bool>.Default.GetHashCode(isIntegerOffset)) * -1521134295
            + EqualityComparer<string>.Default.GetHashCode(dateAddPart)) * -1521134295
            + EqualityComparer<bool>.Default.GetHashCode(offsetPrecedesDate));
    }

    /// <summary>
    /// Null and boxed values of any other type compare unequal.
    /// </summary>
    public override bool Equals(object? obj) {
        return obj is TdExtractFromDateArithmeticMatch match && Equals(match);
    }

    /// <summary>
    /// Compares fields in declaration order and stops at the first difference; the expressions and
    /// the composite argument use whatever Equals their own types define.
    /// </summary>
    public bool Equals(TdExtractFromDateArithmeticMatch other) {
        return EqualityComparer<SqlExpr>.Default.Equals(dateExpr, other.dateExpr)
            && EqualityComparer<SqlExpr>.Default.Equals(offsetExpr, other.offsetExpr)
            && EqualityComparer<string>.Default.Equals(extractType, other.extractType)
            && EqualityComparer<SqlCompositeArgument>.Default.Equals(compositeArgument, other.compositeArgument)
            && EqualityComparer<bool>.Default.Equals(isIntegerOffset, other.isIntegerOffset)
            && EqualityComparer<string>.Default.Equals(dateAddPart, other.dateAddPart)
            && EqualityComparer<bool>.Default.Equals(offsetPrecedesDate, other.offsetPrecedesDate);
    }

    /// <summary>
    /// Lets callers write var (date, offset, type, arg, isInt, part, first) = match, with outputs
    /// in constructor order.
    /// </summary>
    public void Deconstruct(
        out SqlExpr DateExpr,
        out SqlExpr OffsetExpr,
        out string ExtractType,
        out SqlCompositeArgument CompositeArgument,
        out bool IsIntegerOffset,
        out string DateAddPart,
        out bool OffsetPrecedesDate) {
        DateExpr = this.DateExpr;
        OffsetExpr = this.OffsetExpr;
        ExtractType = this.ExtractType;
        CompositeArgument = this.CompositeArgument;
        IsIntegerOffset = this.IsIntegerOffset;
        DateAddPart = this.DateAddPart;
        OffsetPrecedesDate = this.OffsetPrecedesDate;
    }
}
