/*
 * Property editor control that exposes a BlockType dependency property defaulting to WindowNumber.
 * On construction it fills a font picker with every installed system font family and a text effect
 * combo box with every ViewMode value.
 */
using HandyControl.Controls;
using RenroTec.Entity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace RenroTec.Controls
{
    /// <summary>
    /// PropertyEditor.xaml 的交互逻辑
    /// </summary>
    public partial class PropertyEditor : UserControl
    {
        public BlockType BlockType
        {
            get { return (BlockType)GetValue(BlockTypeProperty); }
            set { SetValue(BlockTypeProperty, value); }
        }

        /// <summary>
        /// The metadata sets only a default and no change callback, so assigning BlockType just
        /// stores the value for bindings to read.
        /// </summary>
        public static readonly DependencyProperty BlockTypeProperty =
            DependencyProperty.Register("BlockType",
                                                                            typeof(BlockType),
                                                                            typeof(PropertyEditor),
                                                                            new PropertyMetadata(BlockType.WindowNumber)
                                                                            );


        public PropertyEditor()
        {
            // Must run first, because FontPicker and TextEffectCBX are assigned from the XAML here
            // and are null before it.
            InitializeComponent();

            List<FontFamily> fontFamilies = new List<FontFamily>();

            foreach(FontFamily f in Fonts.SystemFontFamilies)
            {
                fontFamilies.Add(f);
            }

            FontPicker.ItemsSource = fontFamilies;

            // Enum.GetValues returns the ViewMode members sorted by their underlying numeric
            // values.
            TextEffectCBX.ItemsSource = Enum.GetValues(typeof(ViewMode));

        }

    }
}
