/*
 * Operator kinds for expressions, each with an explicit integer, and the trailing comments give
 * the operator text. Members 78 through 130 form one contiguous run, while assignment and the six
 * comparisons use separate lower values. No two members share a value, so names and numbers map
 * one to one.
 */
namespace Miberia.Pg.Sql.Ast;

public enum Operator
{
    SquareRoot = 78,               // |/
    CubeRoot = 79,                 // ||/
    ExclusiveOr = 80,              // #
    Circumflex = 81,               // ^
    Arroba = 82,                   // @
    Perc = 83,                     // %
    Overlap = 84,                  // &&
    LeftContained = 85,
    LikeOp = 86,                   // ~~
    IlikeOp = 87,                  // ~~*
    NotLikeOp = 88,                // !~~
    NotIlikeOp = 89,               // !~~*
    RightContained = 90,
    ExtendLeft = 91,               // &<
    ExtendRight = 92,              // &>
    Adjacent = 93,                 // -|-
    SubNetLeftEqual = 94,          // <<=
    SubNetRightEqual = 95,         // >>=
    ExtractN = 96,                 // #>
    ExtractNText = 97,             // #>>
    ExtractSubObject = 98,
    ExtractSubObjectText = 99,
    QuestionMark = 100,            // ?
    AnyTopKey = 101,               // ?&
    AllTopKey = 102,               // ?|
    DeleteField = 103,             // #-
    PathAnyItem = 104,
    PathCheck = 105,               // @?
    ClosestPoint = 106,
    DistanceBetween = 107,         // <->
    TotalLength = 108,
    StrictBelow = 109,             // <<|
    StrictAbove = 110,             // |>>
    ExtendAbove = 111,             // &<|
    ExtendBelow = 112,             // |&>
    IsBelow = 113,                 // <^
    IsAbove = 114,                 // >^
    ObjectIntersect = 115,         // ?#
    IsHorizontal = 116,            // ?-
    ArePararell = 117,             // ?||
    AreTheSame = 118,              // ~=
    ArePerpendicular = 119,
    MatchQuery = 120,              // @@
    NegatesQuery = 121,            // @@@
    MatchSensitive = 122,          // ~
    MatchInsensitive = 123,        // ~*
    NotMatchSensitive = 124,       // !~
    NotMatchInsensitive = 125,     // !~*
    Plus = 126,                    // +
    Minus = 127,                   // -
    Times = 128,                   // *
    Slash = 129,                   // /
    UserDefinedOperator = 130,
    /// <summary>
    /// LAST is 131, one past UserDefinedOperator, so a range from SquareRoot up to LAST covers 78
    /// through 130 but none of the members declared below it.
    /// </summary>
    LAST = 131,

    /// <summary>
    /// These seven sit outside the contiguous run, for example Equal at 11 and ColonAssign at 74,
    /// so sorting by value places them before SquareRoot.
    /// </summary>
    ColonAssign = 74,              // :=
    Equal = 11,                    // =
    Different = 20,                // <>
    LessThan = 13,                 // <
    GreaterThan = 14,              // >
    LtEquals = 17,                 // <=
    GtEquals = 18,                 // >=
}
