namespace Snowflake.SnowConvert.Arrange;

/*
A token range of a fragment, replaced by `Text` while printing it.
*/
public readonly record struct TSqlTokenEdit(
  int FirstTokenIndex,
  int LastTokenIndex,
  string Text);
