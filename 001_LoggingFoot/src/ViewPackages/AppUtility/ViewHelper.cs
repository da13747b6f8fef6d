/*
 * Builds WPF GridView columns, a standalone color combo box and a ListViewItem style in code. Each
 * column method creates a GridViewColumnHeader and, when a path is given, binds the header's
 * content and visibility to it against the header's data context. It then supplies either a
 * DisplayMemberBinding or a cell template made from a FrameworkElementFactory tree, so each row
 * gets its own controls bound to that row's item. Both color-list builders draw each entry as a
 * bordered swatch with a diagonal line that turns red when the color is Transparent. The style
 * builder turns LoggingViewData filter properties into DataTriggers and adds the selection trigger
 * last.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using LoggingFoot.Domain.Data;
using LoggingFoot.ViewPackages.Base;

namespace LoggingFoot.ViewPackages.AppUtility
{
    /// <summary>
    /// アプリケーションで使用するビューの共通関連メソッドを集めたヘルパークラスです。
    /// </summary>
    internal class ViewHelper
    {
        /// <summary>
        /// 表示用の<code>System.Windows.Controls.GridViewColumn</code>インスタンスを作成します。
        /// ヘッダー名・可視性のパスが与えられない場合は、それらをバインドしません。
        /// </summary>
        /// <param name="headernamePath">ヘッダー名のバインドパス</param>
        /// <param name="displayMemberBindingProperty">表示値のバインドパス</param>
        /// <param name="visibilityPath">可視性のバインドパス</param>
        /// <returns>作成した<code>System.Windows.Controls.GridViewColumn</code>インスタンスを返します。</returns>
        internal static GridViewColumn CreateSimpleGridViewColumn(
            string headernamePath,
            string displayMemberBindingProperty,
            string visibilityPath)
        {
            // The header is a control rather than a string, so bindings for its Content and
            // Visibility can be attached to it below.
            var gridviewcolheader = new GridViewColumnHeader();
            var gridviewcol = new GridViewColumn();
            gridviewcol.Header = gridviewcolheader;
            // DisplayMemberBinding makes each cell show the text of this property on the row item.
            // It takes precedence over any CellTemplate, so this column needs no template.
            gridviewcol.DisplayMemberBinding = new Binding(displayMemberBindingProperty);
            // A null or empty path skips the binding, and the header keeps its default Visible
            // state.
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridviewcolheader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            // Without a header path the header has no content, so it shows blank.
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridviewcolheader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            return gridviewcol;
        }

        /// <summary>
        /// Each cell is a 28×18 ToggleButton drawn with the caller's style at font size 16.
        /// IsChecked binds two-way by default, so clicking the button writes the new state back to
        /// the row item's property.
        /// </summary>
        internal static GridViewColumn CreateBookMarkGridViewColumn(
            string headernamePath,
            string displayMemberBindingProperty,
            Style style,
            string visibilityPath)
        {
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn { Header = gridViewColHeader };
            // The factory only describes the button. WPF creates a new ToggleButton for every row
            // when the template is applied, and each binding then resolves against that row's
            // item.
            var factory = new FrameworkElementFactory(typeof(ToggleButton));
            factory.SetValue(ToggleButton.FontSizeProperty, 16d);
            factory.SetValue(ToggleButton.StyleProperty, style);
            factory.SetValue(FrameworkElement.WidthProperty, 28d);
            factory.SetValue(FrameworkElement.HeightProperty, 18d);
            // Only null is tested here, unlike the header paths, which also skip an empty string.
            // A null path leaves the toggle unbound.
            if (displayMemberBindingProperty != null)
            {
                factory.SetBinding(ToggleButton.IsCheckedProperty, new Binding(displayMemberBindingProperty));
            }
            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factory };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// Each cell is a plain CheckBox whose checked state follows checkedPath on the row item.
        /// The header is bound the same way as in the other column builders.
        /// </summary>
        internal static GridViewColumn CreateCheckBoxGridViewColumn(
            string headernamePath,
            string visibilityPath,
            string checkedPath)
        {
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn { Header = gridViewColHeader };
            var factoryCheckBox = new FrameworkElementFactory(typeof(CheckBox));
            if (checkedPath != null)
            {
                // ToggleButton.IsCheckedProperty applies because CheckBox derives from
                // ToggleButton. The binding is two-way by default, so ticking the box updates the
                // row item.
                factoryCheckBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(checkedPath));
            }
            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factoryCheckBox };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// Each cell is a ComboBox that lists colors from itemsSourcePath and binds its selection
        /// to selectedItemPath. Every entry, and the selected value, is drawn as a colorRectWidth ×
        /// colorRectHeight swatch.
        /// </summary>
        internal static GridViewColumn CreateColorListGridViewColumn(
            string headernamePath,
            string visibilityPath,
            string itemsSourcePath,
            string selectedItemPath,
            double colorRectWidth,
            double colorRectHeight)
        {
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn { Header = gridViewColHeader };

            // コンボボックスの設定です。
            var factoryComboBox = new FrameworkElementFactory(typeof(System.Windows.Controls.ComboBox));
            // Neither path is checked for null here, unlike CreateComboBoxGridViewColumn, so
            // callers pass both.
            factoryComboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsSourcePath));
            factoryComboBox.SetBinding(Selector.SelectedItemProperty, new Binding(selectedItemPath));
            {
                // 選択要素(Colors)の設定です。
                var factoryBorder = new FrameworkElementFactory(typeof(Border));
                // The name lets the ElementName bindings below, which live in the same item
                // template, find this border.
                factoryBorder.Name = "_border_"; // Style DataTriggerで参照する時に使用します。
                // A Binding with no path binds to the list item itself. The items therefore have
                // to be Brush values that Background can take directly.
                factoryBorder.SetBinding(Border.BackgroundProperty, new Binding());//選択中のColorを格納する。
                factoryBorder.SetValue(FrameworkElement.WidthProperty, colorRectWidth);
                factoryBorder.SetValue(FrameworkElement.HeightProperty, colorRectHeight);
                factoryBorder.SetValue(FrameworkElement.MarginProperty, new Thickness(1));
                // Colorが Transparentの場合にPropertyに赤を設定します。(非表示要素)
                var binding = new Binding() { Path = new PropertyPath("Background"), ElementName = "_border_" };
                var borderstyle = new Style(typeof(Border));
                // The trigger fires when the border's own Background equals Brushes.Transparent.
                // Otherwise a transparent swatch would be invisible in the list.
                var border_datatrigger_colorTransparent = new DataTrigger() { Binding = binding, Value = Brushes.Transparent };
                // The red 1‑pixel outline gives the transparent entry a visible frame.
                border_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Border.BorderBrushProperty, Value = Brushes.Red });
                border_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Border.BorderThicknessProperty, Value = new Thickness(1) });
                {
                    borderstyle.Triggers.Add(border_datatrigger_colorTransparent);
                }
                // The style goes in through the factory, so every generated border gets the same
                // trigger.
                factoryBorder.SetValue(FrameworkElement.StyleProperty, borderstyle);
                // 線の設定です。
                var factoryLine = new FrameworkElementFactory(typeof(Line));
                // X2 follows the border's Width, so the line spans the whole swatch. For a 30×16
                // swatch it runs from (0,14) to (30,0), drawing a rising diagonal.
                factoryLine.SetBinding(Line.X2Property, new Binding() { Path = new PropertyPath("Width"), ElementName = "_border_" }); // 親要素の幅を取得して描画する。
                factoryLine.SetValue(Line.X1Property, 0d);
                // Subtracting 2 keeps the start point inside the swatch. For example, a height of
                // 16 gives Y1 = 14.
                factoryLine.SetValue(Line.Y1Property, colorRectHeight - 2);
                factoryLine.SetValue(Line.Y2Property, 0d);//斜線の終点のYは常に0
                // Colorが Transparentの場合にPropertyに赤を設定します。(非表示要素)
                var linestyle = new Style(typeof(Line));
                // This reuses the same Binding object as the border trigger. It resolves
                // separately for each generated line, so the line's stroke turns red only when its
                // own border holds Transparent.
                var line_datatrigger_colorTransparent = new DataTrigger() { Binding = binding, Value = Brushes.Transparent };
                line_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Shape.StrokeProperty, Value = Brushes.Red });
                {
                    linestyle.Triggers.Add(line_datatrigger_colorTransparent);
                }
                // Without this trigger the Line has no Stroke and is not drawn, so the diagonal
                // shows only for the Transparent entry.
                factoryLine.SetValue(FrameworkElement.StyleProperty, linestyle);
                // Borderに線を所属させます。
                factoryBorder.AppendChild(factoryLine);
                // Because the border tree is the ItemTemplate, both the drop‑down entries and the
                // selection box render as swatches.
                factoryComboBox.SetValue(ItemsControl.ItemTemplateProperty, new DataTemplate { VisualTree = factoryBorder });
            }
            // The combo box tree becomes the cell template, so every row gets its own combo bound
            // to that row's item.
            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factoryComboBox };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// Each cell shows two editable date-times laid out as YYYY-MM-DDThh:mm:ss ~
        /// YYYY-MM-DDThh:mm:ss. Every part is a separate text box bound to one entry of the
        /// matching path array.
        /// </summary>
        internal static GridViewColumn CreateDateTimeGridViewColumn(
            string headernamePath,
            string visibilityPath,
            string[] fromDateTimePath,
            string[] toDateTimePath)
        {
            // This local helper builds one bound, vertically centred text box of the given size.
            // Its MaxLength stops typing beyond the given digit count.
            Func<double, double, int, string, FrameworkElementFactory> NewTextBox = (width, height, maxlen, path) =>
            {
                var factoryTextBox = new FrameworkElementFactory(typeof(TextBox));
                factoryTextBox.SetValue(FrameworkElement.WidthProperty, width);
                factoryTextBox.SetValue(FrameworkElement.HeightProperty, height);
                factoryTextBox.SetValue(TextBox.MaxLengthProperty, maxlen);
                factoryTextBox.SetValue(TextBox.VerticalContentAlignmentProperty, VerticalAlignment.Center);
                factoryTextBox.SetBinding(TextBox.TextProperty, new Binding(path));
                return factoryTextBox;
            };
            // This local helper builds a fixed separator label. The small padding keeps the row of
            // fields compact.
            Func<string, FrameworkElementFactory> NewLabel = (content) =>
            {
                var factoryLabel = new FrameworkElementFactory(typeof(Label));
                factoryLabel.SetValue(ContentControl.ContentProperty, content);
                factoryLabel.SetValue(Control.VerticalContentAlignmentProperty, VerticalAlignment.Center);
                factoryLabel.SetValue(Control.PaddingProperty, new Thickness(2));
                return factoryLabel;
            };
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn { Header = gridViewColHeader };
            // A horizontal StackPanel places the fields and separators side by side in the order
            // they are appended.
            var factory = new FrameworkElementFactory(typeof(StackPanel));
            factory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            // Widths come from 12 units per digit. A four-digit box is 48 wide and a two-digit box
            // is 24, and every box is 24 high.
            var textboxsize = 12d;
            var four_digit = 4;
            double boxwidth4 = four_digit * textboxsize;
            var two_digit = 2;
            double boxwidth2 = two_digit * textboxsize;

            // Each path array needs at least six entries, in order year, month, day, hour, minute,
            // second. A shorter array throws IndexOutOfRangeException while the column is built.
            factory.AppendChild(NewTextBox(boxwidth4, boxwidth2, four_digit, fromDateTimePath[0]));
            factory.AppendChild(NewLabel("-"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, fromDateTimePath[1]));
            factory.AppendChild(NewLabel("-"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, fromDateTimePath[2]));
            factory.AppendChild(NewLabel("T"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, fromDateTimePath[3]));
            factory.AppendChild(NewLabel(":"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, fromDateTimePath[4]));
            factory.AppendChild(NewLabel(":"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, fromDateTimePath[5]));
            // The tilde label separates the start date-time from the end date-time.
            factory.AppendChild(NewLabel("~"));
            factory.AppendChild(NewTextBox(boxwidth4, boxwidth2, four_digit, toDateTimePath[0]));
            factory.AppendChild(NewLabel("-"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, toDateTimePath[1]));
            factory.AppendChild(NewLabel("-"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, toDateTimePath[2]));
            factory.AppendChild(NewLabel("T"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, toDateTimePath[3]));
            factory.AppendChild(NewLabel(":"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, toDateTimePath[4]));
            factory.AppendChild(NewLabel(":"));
            factory.AppendChild(NewTextBox(boxwidth2, boxwidth2, two_digit, toDateTimePath[5]));
            // The template is assigned only after all 23 children have been appended, so every row
            // gets the full field set.
            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factory };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// Each cell is a ComboBox of fixed width itemRectWidth. Its items and selection come from
        /// the row item, and no item template is set, so entries use the default presentation.
        /// </summary>
        internal static GridViewColumn CreateComboBoxGridViewColumn(
            string headernamePath,
            string visibilityPath,
            string itemsSourcePath,
            string selectedItemPath,
            double itemRectWidth)
        {
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn { Header = gridViewColHeader };

            var factory = new FrameworkElementFactory(typeof(System.Windows.Controls.ComboBox));
            factory.SetValue(FrameworkElement.WidthProperty, itemRectWidth);
            // A null path skips that binding, leaving the combo empty or its selection unbound. An
            // empty string is not skipped here.
            if (itemsSourcePath != null) factory.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsSourcePath));
            if (selectedItemPath != null) factory.SetBinding(Selector.SelectedItemProperty, new Binding(selectedItemPath));

            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factory };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// Each cell is an editable TextBox, 24 high by default, whose width tracks the column's
        /// width.
        /// </summary>
        internal static GridViewColumn CreateTextBoxGridViewColumn(
            string headernamePath,
            string visibilityPath,
            string textSourcePath, double height = 24d)
        {
            var gridViewColHeader = new GridViewColumnHeader();
            var gridViewCol = new GridViewColumn();
            gridViewCol.Header = gridViewColHeader;
            var factory = new FrameworkElementFactory(typeof(TextBox));
            factory.SetValue(FrameworkElement.MarginProperty, new Thickness(0));
            factory.SetValue(TextBox.VerticalContentAlignmentProperty, VerticalAlignment.Center);
            factory.SetValue(FrameworkElement.HeightProperty, height);
            // PropertyChanged pushes every keystroke to the row item. Without it, a TextBox
            // updates the source only when it loses focus.
            factory.SetBinding(TextBox.TextProperty, new Binding() { Path = new PropertyPath(textSourcePath), UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            // Source is the column object itself, because a GridViewColumn is not in the visual
            // tree and cannot be reached by ElementName. The column Width goes through
            // ValueOffsetConverter with parameter -12.0, so the box follows the column as it is
            // resized.
            factory.SetBinding(FrameworkElement.WidthProperty, new Binding { Source = gridViewCol, Path = new PropertyPath("Width"), Converter = new ValueOffsetConverter(), ConverterParameter = (-12.0) });
            gridViewCol.CellTemplate = new DataTemplate { VisualTree = factory };
            if (!string.IsNullOrEmpty(headernamePath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    ContentControl.ContentProperty,
                    new Binding(headernamePath));
            }
            if (!string.IsNullOrEmpty(visibilityPath))
            {
                BindingOperations.SetBinding(
                    gridViewColHeader,
                    UIElement.VisibilityProperty,
                    new Binding(visibilityPath));
            }
            return gridViewCol;
        }

        /// <summary>
        /// This returns a real ComboBox rather than a template. Its bindings resolve against
        /// whatever DataContext it has where it is placed. The swatch item template matches the one
        /// in CreateColorListGridViewColumn.
        /// </summary>
        internal static System.Windows.Controls.ComboBox CreateColorListCombobox(
            string itemsSourcePath,
            string selectedItemPath,
            double colorRectWidth,
            double colorRectHeight)
        {

            // Despite the variable name, this is a concrete control instance, not a
            // FrameworkElementFactory.
            var factoryComboBox = new ComboBox();
            factoryComboBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsSourcePath));
            factoryComboBox.SetBinding(Selector.SelectedItemProperty, new Binding(selectedItemPath));
            {
                // 選択要素(Colors)の設定です。
                var factoryBorder = new FrameworkElementFactory(typeof(Border));
                factoryBorder.Name = "_border_"; // Style DataTriggerで参照する時に使用します。
                factoryBorder.SetBinding(Border.BackgroundProperty, new Binding());//選択中のColorを格納する。
                factoryBorder.SetValue(FrameworkElement.WidthProperty, colorRectWidth);
                factoryBorder.SetValue(FrameworkElement.HeightProperty, colorRectHeight);
                factoryBorder.SetValue(FrameworkElement.MarginProperty, new Thickness(1));
                // Colorが Transparentの場合にPropertyに赤を設定します。(非表示要素)
                var binding = new Binding() { Path = new PropertyPath("Background"), ElementName = "_border_" };
                var borderstyle = new Style(typeof(Border));
                var border_datatrigger_colorTransparent = new DataTrigger() { Binding = binding, Value = Brushes.Transparent };
                border_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Border.BorderBrushProperty, Value = Brushes.Red });
                border_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Border.BorderThicknessProperty, Value = new Thickness(1) });
                {
                    borderstyle.Triggers.Add(border_datatrigger_colorTransparent);
                }
                factoryBorder.SetValue(FrameworkElement.StyleProperty, borderstyle);
                // 線の設定です。
                var factoryLine = new FrameworkElementFactory(typeof(Line));
                factoryLine.SetBinding(Line.X2Property, new Binding() { Path = new PropertyPath("Width"), ElementName = "_border_" }); // 親要素の幅を取得して描画する。
                factoryLine.SetValue(Line.X1Property, 0d);
                factoryLine.SetValue(Line.Y1Property, colorRectHeight - 2);
                factoryLine.SetValue(Line.Y2Property, 0d);//斜線の終点のYは常に0
                // Colorが Transparentの場合にPropertyに赤を設定します。(非表示要素)
                var linestyle = new Style(typeof(Line));
                var line_datatrigger_colorTransparent = new DataTrigger() { Binding = binding, Value = Brushes.Transparent };
                line_datatrigger_colorTransparent.Setters.Add(
                    new Setter { Property = Shape.StrokeProperty, Value = Brushes.Red });
                {
                    linestyle.Triggers.Add(line_datatrigger_colorTransparent);
                }
                factoryLine.SetValue(FrameworkElement.StyleProperty, linestyle);
                // Borderに線を所属させます。
                factoryBorder.AppendChild(factoryLine);
                // Only the item template is built from a factory, so each list entry still gets
                // its own border and line.
                factoryComboBox.SetValue(ItemsControl.ItemTemplateProperty, new DataTemplate { VisualTree = factoryBorder });
            }
            return factoryComboBox;
        }

        /// <summary>
        /// The returned style is meant for ListViewItems bound to LoggingViewData rows. Its
        /// triggers are ordered so that the selection colors are applied after the filter colors.
        /// </summary>
        internal static Style CreateLoggingListViewStyle(System.Windows.Media.Brush backcolor, System.Windows.Media.Brush bordercolor)
        {
            var loggingListViewItemStyle = new Style(typeof(ListViewItem));
            // This instance only serves as the target of the lambdas passed to _GetPropertyName.
            // The strings it returns are used as binding paths, so a property rename changes the
            // bindings too.
            var bdmember = new LoggingViewData();
            //IsVisibleをTrigger化します
            var visibilitybinding = new Binding(
                Base.BindingBase._GetPropertyName(() => bdmember.FilterVisibility));
            // When FilterVisibility is false the row is collapsed. The item stays in the list but
            // takes no space.
            var visibilityDataTrigger = new DataTrigger() { Binding = visibilitybinding, Value = false };
            visibilityDataTrigger.Setters.Add(new Setter { Property = UIElement.VisibilityProperty, Value = Visibility.Collapsed });
            loggingListViewItemStyle.Triggers.Add(visibilityDataTrigger);

            // 背景色・前景色それぞれのバインディングを生成します。
            var bgbinding = new Binding(
                Base.BindingBase._GetPropertyName(() => bdmember.FilterBackgroundColor));
            var fgbinding = new Binding(
                Base.BindingBase._GetPropertyName(() => bdmember.FilterForegroundColor));

            // For each color in GetColorList, two triggers are added that compare the row's filter
            // background and foreground to that color and apply it. A filter color missing from
            // the list matches no trigger, and the item keeps its default colors.
            Domain.Definitions.FilterColors.GetColorList().ForEach(color =>
            {
                var backgroundtrigger = new DataTrigger() { Binding = bgbinding, Value = color };
                var foregroundtrigger = new DataTrigger() { Binding = fgbinding, Value = color };
                backgroundtrigger.Setters.Add(new Setter { Property = Control.BackgroundProperty, Value = color });
                foregroundtrigger.Setters.Add(new Setter { Property = Control.ForegroundProperty, Value = color });
                loggingListViewItemStyle.Triggers.Add(backgroundtrigger);
                loggingListViewItemStyle.Triggers.Add(foregroundtrigger);
            });

            //ListViewItem IsSelected プロパティに対して Trigger設定を行います。
            var selectedItemStateTrigger = new System.Windows.Trigger() { Property = ListViewItem.IsSelectedProperty, Value = true };
            selectedItemStateTrigger.Setters.Add(new Setter { Property = Control.BackgroundProperty, Value = backcolor });
            selectedItemStateTrigger.Setters.Add(new Setter { Property = Control.BorderBrushProperty, Value = bordercolor });
            loggingListViewItemStyle.Triggers.Add(selectedItemStateTrigger);
            // The border brush is set only while the item is selected. Filter triggers never touch
            // BorderBrush.
            return loggingListViewItemStyle;
        }
    }
}
