namespace ZusiZugvorbereiter.Properties
{
  /// <summary>
  /// Strongly typed access to the strings of Resources.resx.
  /// </summary>
  internal static class Resources
  {
    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager ResourceManager =>
      resourceMan ??= new global::System.Resources.ResourceManager("ZusiZugvorbereiter.Properties.Resources", typeof(Resources).Assembly);

    internal static global::System.Globalization.CultureInfo Culture { get; set; }

    /// <summary>"{0}" is the data source, "{1}" the buffer size in KB.</summary>
    internal static string stringZusiDataSource => ResourceManager.GetString(nameof(stringZusiDataSource), Culture);

    internal static string errorPortOutOfRange => ResourceManager.GetString(nameof(errorPortOutOfRange), Culture);
  }
}
