using System;
using System.Windows;
using System.IO;

using System.Collections.ObjectModel;

using RENNOVEL.MicroStation.RibbonTransform;
using Microsoft.Win32;

namespace RENNOVEL.MicroStation.RibbonConvertor;

/// <summary>
/// Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : Window
{
    internal ObservableCollection<FilePair> XmlFilenames { get; set; }


    /// <summary>
    /// Initialize the main display.
    /// </summary>
    public MainWindow()
    {
        InitializeComponent();
        XmlFilenames = new ObservableCollection<FilePair>();
        DataContext = this;
        // The list binds to this collection, so adds and removes show without a manual refresh.
        fileList.ItemsSource = XmlFilenames;
    }


    private void closeButton_Click(object sender, RoutedEventArgs e)
    {
        this.Close();
    }

    private void processFilesButton_Click(object sender, RoutedEventArgs e)
    {
        int written = 0;
        for (int ptr = 0; ptr < this.XmlFilenames.Count; ptr++)
        {
            var pair = this.XmlFilenames[ptr];
            // Pairs missing either path are skipped and not counted in the reported total.
            if (pair?.SourceFile != null && pair?.DestinationFile != null)
            {
                // Runs on the UI thread; a pair that fails is reported and not counted, and the loop
                // goes on with the next pair.
                try
                {
                    Transformer.Transform(pair.SourceFile, pair.DestinationFile);
                    written++;
                }
                catch (Exception ex)
                {
                    MessageBox.Show($"Processing {pair.SourceFile} failed: {ex.Message}");
                }
            }
        }
        MessageBox.Show($"Processing {written} files complete.");
    }

    private void removeSelectedItemButton_Click(object sender, RoutedEventArgs e)
    {
        // Removes by reference, so with duplicate pairs only the selected instance is removed.
        var selectedPair = fileList.SelectedItem as FilePair;
        if (selectedPair != null)
        {
            this.XmlFilenames.Remove(selectedPair);
        }
    }

    private void addFileButton_Click(object sender, RoutedEventArgs e)
    {
        var source = sourceFileTextBox.Text;
        // File.Exists also returns false for an empty string, so an empty box is rejected here.
        if (source == null || !File.Exists(source))
        {
            MessageBox.Show("The current source file name does not exist.");
            sourceFileTextBox.Focus();
            return;
        }
        var destination = outputFileTextBox.Text;
        if (string.IsNullOrEmpty(destination))
        {
            MessageBox.Show("The output file name shoud have a value.");
            outputFileTextBox.Focus();
            return;
        }
        if (!Path.IsPathFullyQualified(destination))
        {
            // A relative output name is placed beside the source file, so "out.xml" for
            // "C:\a\in.xml" becomes "C:\a\out.xml".
            destination = Path.Join(Path.GetDirectoryName(source), destination);
        }
        this.XmlFilenames.Add(new FilePair() { SourceFile = source, DestinationFile = destination });
    }

    private void outputFileBrowseButton_Click(object sender, RoutedEventArgs e)
    {
        BrowseForSaveFile(outputFileTextBox);
    }

    private void sourceFileBrowseButton_Click(object sender, RoutedEventArgs e)
    {
        BrowseForOpenFile(sourceFileTextBox);
        if (string.IsNullOrEmpty(this.outputFileTextBox.Text))
        {
            // Prefills the output with the source's bare file name under another extension, which
            // the relative-path rule in addFileButton_Click then puts beside the source without
            // overwriting it; an empty source leaves it empty.
            this.outputFileTextBox.Text = Path.ChangeExtension(Path.GetFileName(sourceFileTextBox.Text), ".converted.xml");
        }
    }

    #region File chooser dialogs
    private void BrowseForOpenFile(System.Windows.Controls.TextBox fileTextBox)
    {
        OpenFileDialog openFileDialog = new OpenFileDialog();

        openFileDialog.Filter = "XML Files|*.xml";
        // Files need to exist
        openFileDialog.CheckFileExists = true;
        // Files need to exist,and resolve links.
        openFileDialog.DereferenceLinks = true;
        // Path needs to exist.  
        openFileDialog.CheckPathExists = true;
        if (openFileDialog.ShowDialog() == true)
            fileTextBox.Text = openFileDialog.FileName;
    }

    private void BrowseForSaveFile(System.Windows.Controls.TextBox fileTextBox)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();

        saveFileDialog.Filter = "XML Files|*.xml";
        // Files don't need to exist to save
        // Resolve links.
        saveFileDialog.DereferenceLinks = true;
        // Path needs to exist.  
        saveFileDialog.CheckPathExists = true;
        if (saveFileDialog.ShowDialog() == true)
            fileTextBox.Text = saveFileDialog.FileName;
    }
    #endregion File chooser dialogs
}
