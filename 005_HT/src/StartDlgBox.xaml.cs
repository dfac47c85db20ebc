using System.Windows;
using System.Windows.Controls;

namespace HT
{
   /// <summary>
   /// Interaction logic for StartDlgBox.xaml
   /// </summary>
   public partial class StartDlgBox : Window
   {
      /// <summary>
      /// Status window shown only while MainWindow runs its checks.
      /// </summary>
      public StartDlgBox()
      {
         InitializeComponent();
      }
   }
}
