/*
 * Hosts a docking layout whose panes hold a drawing canvas, an anchor selection pane and a message
 * list. The docking arrangement round-trips as an XML string: the constructor first captures the
 * XAML layout as the default, then loads the one kept in LayoutData, and the save paths store the
 * current one back. The canvas is handed to the IViewController service, and the selected pane
 * follows the anchor pane's visibility.
 */
using System;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using OBDETIA.ViewModel;
using WindDIN1055_4_2005_03;
using OBDETIA.Contracts;
using DrawToolsLib;
using OBDETIA.Services;
namespace OBDETIA.Windows.Controls;

public partial class ClientPage : InputControlBase<ClientPageViewModel>
{
    /// <summary>
    /// Holds both layout strings: Defaultlayout, set once in the constructor, and Xmllayout, which
    /// is read by load and written by save.
    /// </summary>
    LayoutData data;
    public ClientPage()
    {
        InitializeComponent();
        // This is captured before any saved layout is loaded, so the Reset command can return to
        // the arrangement defined in XAML.
        String Defaultlayout = SaveLayoutAsString();
        data = new LayoutData();
        data.Defaultlayout = Defaultlayout;
        // The layout written on close comes back at the start.
        ButtonLoad_Click(this, null);

        this.DataContext = new ClientPageViewModel();
        DrawPane.SizeChanged += DrawPane_SizeChanged;
        AnchorSelectPane.IsVisibleChanged += AnchorSelectPane_VisibleChanged;
        // The message list is no observable collection: it is read again whenever the anchor
        // selection changes (a selection, a calculation started, ended or cleared, another position).
        anchorsel.ViewModel.PropertyChanged += (s, e) => ListBox.Items.Refresh();

        IViewController view = ApplicationServices.getService<IViewController>();
        // From here on, the shared view controller draws on this page's canvas.
        view.drawingCanvas = diagram;
    }

    private String SaveLayoutAsString()
    {
        MemoryStream stream = new MemoryStream();
        Docking.SaveLayout(stream);
        // SaveLayout leaves the stream positioned at its end; without rewinding, ReadToEnd would
        // return an empty string.
        stream.Seek(0, System.IO.SeekOrigin.Begin);
        StreamReader reader = new StreamReader(stream);
        return reader.ReadToEnd();
    }
    private void LoadLayoutFromString(String xml)
    {
        // A null Xmllayout, meaning nothing has been saved, leaves the current layout unchanged.
        if (xml == null)
            return;

        // The string is encoded as UTF-8, which matches the default encoding of the StreamReader
        // used when saving.
        using (Stream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
        {
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            Docking.LoadLayout(stream);
        }
    }
    /// <summary>
    /// Same path as ButtonSave_Click, but callable from code outside this page.
    /// </summary>
    public void SavelayoutToFile()
    {
        data.Xmllayout = SaveLayoutAsString();
        data.SaveLayoutToFile();
    }
    public void ButtonSave_Click(object sender, RoutedEventArgs e)
    {
        data.Xmllayout = SaveLayoutAsString();
        data.SaveLayoutToFile();
    }
    public void ButtonLoad_Click(object sender, RoutedEventArgs e)
    {
        LoadLayoutFromString(data.Xmllayout);
        GraphicPane.IsSelected = true; // workaround 
    }

    public DrawingCanvas GetDiagram()
    {
        return diagram;
    }
    private void ShowProjectExplorer_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // UpdateLayout forces the pane to be measured and arranged at once after it is unhidden.
        if (ProjectExplorerPane.IsHidden) ProjectExplorerPane.IsHidden = false;
        ProjectExplorerPane.UpdateLayout();
    }

    private void ShowProject_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        if (ProjectInfoPane.IsHidden) ProjectInfoPane.IsHidden = false;
        ProjectInfoPane.UpdateLayout();
    }
    private void ResetLayout_Executed(object sender, ExecutedRoutedEventArgs e)
    {
        // This reloads the string captured in the constructor, replacing whatever layout the user
        // has arranged.
        LoadLayoutFromString(data.Defaultlayout);
        AnchorSelectPane.UpdateLayout();
        GraphicPane.UpdateLayout();
    }

    private void DrawPane_SizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The canvas recomputes its clip each time its hosting pane is resized.
        GetDiagram().RefreshClip();
    }
    private void AnchorSelectPane_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if (e.Property.Name == "IsVisible")
        {
            // Showing the anchor pane brings it to the front; hiding it hands selection back to
            // the graphic pane.
            if (((bool)e.NewValue) == true)
            {
                AnchorSelectPane.IsSelected = true;
            }
            else
            {
                GraphicPane.IsSelected = true;
            }
        }
    }
}
