namespace LabScheduler.Utils
{
  /// <summary>
  /// The kinds of database the program can keep its data in. The settings store them as the
  /// strings "Access" and "SqlServer".
  /// </summary>
  public enum DatabaseType
  {
    MicrosoftAccess = 1,
    SqlServer = 2
  }
}
