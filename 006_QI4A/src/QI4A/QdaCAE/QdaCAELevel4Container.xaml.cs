/*
 * A WPF user control that shows up to two side-by-side grids, each holding one block arrow and one
 * text box. The constructor gathers the left and right grids, then their arrows and text boxes,
 * into three lists in the same order, so index i in each list refers to the same grid. showGrid
 * hides everything, reveals the first N grids and fills their text boxes, turning an entry red
 * when it carries a marker. invertForRow1 skews the whole container and counter-skews each grid.
 */
using Microsoft.Expression.Shapes;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;

using Brushes = System.Windows.Media.Brushes;
using UserControl = System.Windows.Controls.UserControl;

namespace QI4A;

/// <summary>
/// Interaction logic for QdaCAELevel4Container.xaml
/// </summary>
public partial class QdaCAELevel4Container : UserControl
{
    private static readonly NLog.Logger log = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Filled once by setCustomOrder, in left then right order; the other two lists follow the same
    /// indexing.
    /// </summary>
    public IList<Grid> childGridCollection { get; private set; } = new List<Grid>();
    public IList<BlockArrow> childArrowCollection { get; private set; } = new List<BlockArrow>();
    public IList<TextBox> childTextBoxCollection { get; private set; } = new List<TextBox>();

    public QdaCAELevel4Container()
    {
        InitializeComponent();
        setCustomOrder();
    }

    private void setCustomOrder()
    {
        childGridCollection.Add(l4Left1Grid);
        childGridCollection.Add(l4Right1Grid);

        foreach (var gridEntry in childGridCollection)
        {
            // Single throws unless a grid holds exactly one arrow and one text box, so
            // construction fails if the XAML changes that.
            childArrowCollection.Add(MainWindow.FindVisualChildren<BlockArrow>(gridEntry).Single());
            childTextBoxCollection.Add(MainWindow.FindVisualChildren<TextBox>(gridEntry).Single());
        }
    }

    public Grid getArrowGrid(BlockArrow arrow)
    {
        foreach (var grid in childGridCollection)
        {
            try
            {
                // First throws on a grid with no arrow; the catch then logs and returns null
                // without checking the remaining grids.
                if (MainWindow.FindVisualChildren<BlockArrow>(grid).First().Equals(arrow))
                {
                    return grid;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                return null;
            }
        }
        return null;
    }

    public IList<BlockArrow> getVisibleBlockArrows()
    {
        List<BlockArrow> blockArrows = new List<BlockArrow>();

        foreach (var arrow in childArrowCollection)
        {
            if (arrow.Visibility == System.Windows.Visibility.Visible)
            {
                blockArrows.Add(arrow);
            }
        }

        return blockArrows;
    }

    public void invertForRow1()
    {
        var skewTransform = new SkewTransform();
        skewTransform.AngleX = -20;
        level4GridContainer.RenderTransform = skewTransform;

        //invert all arrows in grid
        foreach (var gridEntry in childGridCollection)
        {
            var skewTransform2 = new SkewTransform();
            // Nested skews of -20 and +20 degrees cancel the shear, so the grids are laid out
            // slanted but their contents draw upright.
            skewTransform2.AngleX = 20;
            gridEntry.RenderTransform = skewTransform2;
        }
    }

    // Grid methods
    public List<Grid> getAllVisibleGrid()
    {
        List<Grid> returnValue = new List<Grid>();

        foreach (var gridEntry in childGridCollection)
        {
            if (gridEntry.Visibility == System.Windows.Visibility.Visible)
            {
                returnValue.Add(gridEntry);
            }
        }
        return returnValue;
    }

    public void showGrid(int gridNumber, IList<string> textCollection = null)
    {
        hideAllGrid();

        // A gridNumber above 2 throws ArgumentOutOfRangeException; 0 leaves every grid hidden.
        for (var i = 0; i < gridNumber; i++)
        {
            childGridCollection[i].Visibility = System.Windows.Visibility.Visible;
        }

        // if there is no text collection simply quit the method
        if (textCollection == null) return;

        // Texts fill boxes by index regardless of gridNumber; more than two entries throw, and
        // fewer leave later boxes unchanged. Example: ["[REDTEXT]A", "B"] gives a red "A" and a
        // default-coloured "B".
        for (var i = 0; i < textCollection.Count(); i++)
        {
            if (textCollection[i].Contains("[REDTEXT]"))
            {
                childTextBoxCollection[i].Foreground = Brushes.Red;
            }
            else
            {
                // Clearing the local value drops red left over from an earlier call.
                childTextBoxCollection[i].ClearValue(Control.ForegroundProperty);
            }
            childTextBoxCollection[i].Text = textCollection[i].Replace("[REDTEXT]", string.Empty);
        }
    }

    private void hideAllGrid()
    {
        foreach (var gridEntry in childGridCollection)
        {
            // Hidden keeps each grid's layout space, unlike Collapsed.
            gridEntry.Visibility = System.Windows.Visibility.Hidden;
        }
    }
}
