using System;
using OBDETIA.ViewModel.Resources;
using System.Reflection;

namespace OBDETIA.ViewModel.Class
{
  /// <summary>
  ///   Contains the data for the about window.
  /// </summary>
  public class AboutViewModel
  {
    /// <summary>
    ///   Builds the product name with the entry assembly's description.
    /// </summary>
    public string Version
    {
      get
      {
        // Takes the first AssemblyDescriptionAttribute of the entry assembly; if the attribute is
        // absent the indexer throws, and when hosted without a managed entry assembly
        // GetEntryAssembly returns null.
        var prodText = ((AssemblyDescriptionAttribute)Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false)[0]).Description;

        return "OBDETIA " + prodText;
      }
    }

    /// <summary>
    ///   Builds the release text.
    /// </summary>
    public string Release
    {
      get
      {
        return string.Format("Release {0} - © 2023 Meldator GmbH",
                             Assembly.GetEntryAssembly().GetName().Version.ToString());
      }
    }

    public string Creators
    {
      get
      {
        // Read on each get, so the text follows the resource culture current at binding time.
        return AboutWindowResource.CreatorsOfTheProgram;
      }
    }

    public string Cooperation
    {
      get
      {
        return AboutWindowResource.InCooperationWith;
      }
    }

    public string Title
    {
      get
      {
        return AboutWindowResource.AboutOBDETIA;
      }
    }
  }
}
