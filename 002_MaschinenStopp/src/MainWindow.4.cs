namespace MaschinenStopp
{
    public partial class MainWindow : System.Windows.Window, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector
    {
        private void ImageVorwaerts_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImagePointsAuswahl_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImagePointsAuswahl_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageNeueAktion_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageNeueAktion_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageAktionBearbeiten_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageAktionBearbeiten_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageFilter_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageFilter_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImagePointsAktionen_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImagePointsAktionen_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        private void ImageX_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Hand;
        }

        private void ImageX_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            this.Cursor = System.Windows.Input.Cursors.Arrow;
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
#line 1 "..\..\MainWindow.xaml"
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

#line default
#line hidden
            System.Uri resourceLocater = new System.Uri("/AdminsRobot;component/mainwindow.xaml", System.UriKind.Relative);

#line 1 "..\..\MainWindow.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:

#line 6 "..\..\MainWindow.xaml"
                this.ArMainWindow = ((MainWindow)(target));

#line default
#line hidden

#line 6 "..\..\MainWindow.xaml"
                this.ArMainWindow.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);

#line default
#line hidden
                return;
            case 2:

#line 263 "..\..\MainWindow.xaml"
                this.MainMenu = ((System.Windows.Controls.Menu)(target));

#line default
#line hidden
                return;
            case 3:

#line 266 "..\..\MainWindow.xaml"
                this.MenuItemDatei = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden
                return;
            case 4:

#line 267 "..\..\MainWindow.xaml"
                this.MenuItemNeuesObjekt = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 267 "..\..\MainWindow.xaml"
                this.MenuItemNeuesObjekt.Click += new System.Windows.RoutedEventHandler(this.MenuItemNeuesObjekt_Click);

#line default
#line hidden
                return;
            case 5:

#line 268 "..\..\MainWindow.xaml"
                this.MenuItemNeueAktion = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 268 "..\..\MainWindow.xaml"
                this.MenuItemNeueAktion.Click += new System.Windows.RoutedEventHandler(this.MenuItemNeueAktion_Click);

#line default
#line hidden
                return;
            case 6:

#line 271 "..\..\MainWindow.xaml"
                this.MenuItemBeenden = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 271 "..\..\MainWindow.xaml"
                this.MenuItemBeenden.Click += new System.Windows.RoutedEventHandler(this.MenuItemBeenden_Click);

#line default
#line hidden
                return;
            case 7:

#line 274 "..\..\MainWindow.xaml"
                this.MenuItemBearbeiten = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden
                return;
            case 8:

#line 275 "..\..\MainWindow.xaml"
                this.MenuItemObjekteDiscovern = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 275 "..\..\MainWindow.xaml"
                this.MenuItemObjekteDiscovern.Click += new System.Windows.RoutedEventHandler(this.MenuItemObjekteDiscovern_Click);

#line default
#line hidden
                return;
            case 9:

#line 276 "..\..\MainWindow.xaml"
                this.MenuItemObjektlisteNeuLaden = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 276 "..\..\MainWindow.xaml"
                this.MenuItemObjektlisteNeuLaden.Click += new System.Windows.RoutedEventHandler(this.MenuItemObjektlisteNeuLaden_Click);

#line default
#line hidden
                return;
            case 10:

#line 280 "..\..\MainWindow.xaml"
                this.MenuItemExtras = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden
                return;
            case 11:

#line 281 "..\..\MainWindow.xaml"
                this.MenuItemTasks = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 281 "..\..\MainWindow.xaml"
                this.MenuItemTasks.Click += new System.Windows.RoutedEventHandler(this.MenuItemTasks_Click);

#line default
#line hidden
                return;
            case 12:

#line 285 "..\..\MainWindow.xaml"
                this.MenuItemOptionen = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 285 "..\..\MainWindow.xaml"
                this.MenuItemOptionen.Click += new System.Windows.RoutedEventHandler(this.MenuItemOptionen_Click);

#line default
#line hidden
                return;
            case 13:

#line 289 "..\..\MainWindow.xaml"
                this.MenuItemHilfe = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 289 "..\..\MainWindow.xaml"
                this.MenuItemHilfe.Click += new System.Windows.RoutedEventHandler(this.MenuItemHilfe_Click);

#line default
#line hidden
                return;
            case 14:

#line 290 "..\..\MainWindow.xaml"
                this.MenuItemHilfeAnzeigen = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 290 "..\..\MainWindow.xaml"
                this.MenuItemHilfeAnzeigen.Click += new System.Windows.RoutedEventHandler(this.MenuItemHilfeAnzeigen_Click);

#line default
#line hidden
                return;
            case 15:

#line 291 "..\..\MainWindow.xaml"
                this.MenuItemErsteinrichtung = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 291 "..\..\MainWindow.xaml"
                this.MenuItemErsteinrichtung.Click += new System.Windows.RoutedEventHandler(this.MenuItemErsteinrichtung_Click);

#line default
#line hidden
                return;
            case 16:

#line 294 "..\..\MainWindow.xaml"
                this.MenuItemUeber = ((System.Windows.Controls.MenuItem)(target));

#line default
#line hidden

#line 294 "..\..\MainWindow.xaml"
                this.MenuItemUeber.Click += new System.Windows.RoutedEventHandler(this.MenuItemUeber_Click);

#line default
#line hidden
                return;
            case 17:

#line 328 "..\..\MainWindow.xaml"
                this.ImageRechts = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 328 "..\..\MainWindow.xaml"
                this.ImageRechts.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ObjekteHinzufuegen_Click);

#line default
#line hidden

#line 329 "..\..\MainWindow.xaml"
                this.ImageRechts.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageRechts_MouseEnter);

#line default
#line hidden

#line 330 "..\..\MainWindow.xaml"
                this.ImageRechts.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageRechts_MouseLeave);

#line default
#line hidden
                return;
            case 18:

#line 333 "..\..\MainWindow.xaml"
                this.ImageRechtsInaktiv = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 19:

#line 336 "..\..\MainWindow.xaml"
                this.RectangleLeft2 = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden
                return;
            case 20:

#line 337 "..\..\MainWindow.xaml"
                this.RectangleLeft1 = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden
                return;
            case 21:

#line 339 "..\..\MainWindow.xaml"
                this.ImageAnwenden = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 339 "..\..\MainWindow.xaml"
                this.ImageAnwenden.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ButtonAnwendenAufMarkierte_Click);

#line default
#line hidden

#line 340 "..\..\MainWindow.xaml"
                this.ImageAnwenden.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageAnwenden_MouseEnter);

#line default
#line hidden

#line 341 "..\..\MainWindow.xaml"
                this.ImageAnwenden.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageAnwenden_MouseLeave);

#line default
#line hidden
                return;
            case 22:

#line 344 "..\..\MainWindow.xaml"
                this.ImageAnwendenInaktiv = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 23:

#line 347 "..\..\MainWindow.xaml"
                this.RectangleRight3 = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden
                return;
            case 24:

#line 348 "..\..\MainWindow.xaml"
                this.RectangleRight2 = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden
                return;
            case 25:

#line 349 "..\..\MainWindow.xaml"
                this.RectangleRight1 = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden
                return;
            case 26:

#line 351 "..\..\MainWindow.xaml"
                this.ImageLokalAnwenden = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 351 "..\..\MainWindow.xaml"
                this.ImageLokalAnwenden.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageLokalAnwenden_MouseUp);

#line default
#line hidden

#line 352 "..\..\MainWindow.xaml"
                this.ImageLokalAnwenden.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageLokalAnwenden_MouseEnter);

#line default
#line hidden

#line 353 "..\..\MainWindow.xaml"
                this.ImageLokalAnwenden.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageLokalAnwenden_MouseLeave);

#line default
#line hidden
                return;
            case 27:

#line 356 "..\..\MainWindow.xaml"
                this.ImageLokalAnwendenInaktiv = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 356 "..\..\MainWindow.xaml"
                this.ImageLokalAnwendenInaktiv.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageLokalAnwenden_MouseUp);

#line default
#line hidden
                return;
            case 28:

#line 367 "..\..\MainWindow.xaml"
                this.ListViewAktionen = ((System.Windows.Controls.ListView)(target));

#line default
#line hidden

#line 368 "..\..\MainWindow.xaml"
                this.ListViewAktionen.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ListViewAktionen_SelectionChanged);

#line default
#line hidden

#line 369 "..\..\MainWindow.xaml"
                this.ListViewAktionen.SourceUpdated += new System.EventHandler<System.Windows.Data.DataTransferEventArgs>(this.ListViewAktionen_SourceUpdated);

#line default
#line hidden

#line 371 "..\..\MainWindow.xaml"
                this.ListViewAktionen.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.ListViewAktionen_MouseDoubleClick);

#line default
#line hidden

#line 372 "..\..\MainWindow.xaml"
                this.ListViewAktionen.KeyUp += new System.Windows.Input.KeyEventHandler(this.ListViewAktionen_KeyUp);

#line default
#line hidden

#line 374 "..\..\MainWindow.xaml"
                this.ListViewAktionen.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ListViewAktionen_MouseUp);

#line default
#line hidden
                return;
            case 29:

#line 370 "..\..\MainWindow.xaml"
                this.GridViewControlSelectedObjekte = ((System.Windows.Controls.GridView)(target));

#line default
#line hidden
                return;
            case 30:

#line 387 "..\..\MainWindow.xaml"
                this.ListViewAlleAktionen = ((System.Windows.Controls.ListView)(target));

#line default
#line hidden

#line 387 "..\..\MainWindow.xaml"
                this.ListViewAlleAktionen.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ListViewAlleAktionen_SelectionChanged);

#line default
#line hidden

#line 388 "..\..\MainWindow.xaml"
                this.ListViewAlleAktionen.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.ListViewAlleAktionen_MouseDoubleClick);

#line default
#line hidden

#line 390 "..\..\MainWindow.xaml"
                this.ListViewAlleAktionen.KeyUp += new System.Windows.Input.KeyEventHandler(this.ListViewAlleAktionen_KeyUp);

#line default
#line hidden

#line 391 "..\..\MainWindow.xaml"
                this.ListViewAlleAktionen.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ListViewAlleAktionen_MouseUp);

#line default
#line hidden
                return;
            case 31:

#line 399 "..\..\MainWindow.xaml"
                this.ListViewAlleObjekte = ((System.Windows.Controls.ListView)(target));

#line default
#line hidden

#line 399 "..\..\MainWindow.xaml"
                this.ListViewAlleObjekte.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ListViewAlleObjekte_SelectionChanged);

#line default
#line hidden

#line 400 "..\..\MainWindow.xaml"
                this.ListViewAlleObjekte.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.ListViewAlleObjekte_MouseDoubleClick);

#line default
#line hidden

#line 401 "..\..\MainWindow.xaml"
                this.ListViewAlleObjekte.KeyUp += new System.Windows.Input.KeyEventHandler(this.ListViewAlleObjekte_KeyUp);

#line default
#line hidden
                return;
            case 32:

#line 401 "..\..\MainWindow.xaml"
                this.GridViewControlAlleObjekte = ((System.Windows.Controls.GridView)(target));

#line default
#line hidden
                return;
            case 33:

#line 452 "..\..\MainWindow.xaml"
                this.ImageObjekte = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 34:

#line 455 "..\..\MainWindow.xaml"
                this.ImageAuwahl = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 35:

#line 458 "..\..\MainWindow.xaml"
                this.ImageAktionen = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 36:

#line 461 "..\..\MainWindow.xaml"
                this.RectangleObjekte = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 461 "..\..\MainWindow.xaml"
                this.RectangleObjekte.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.RectangleObjekte_MouseUp);

#line default
#line hidden

#line 462 "..\..\MainWindow.xaml"
                this.RectangleObjekte.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RectangleObjekte_MouseEnter);

#line default
#line hidden

#line 463 "..\..\MainWindow.xaml"
                this.RectangleObjekte.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RectangleObjekte_MouseLeave);

#line default
#line hidden
                return;
            case 37:

#line 465 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.RectangleObjekte_MouseUp);

#line default
#line hidden

#line 466 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.RectangleObjekte_MouseEnter);

#line default
#line hidden

#line 467 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.RectangleObjekte_MouseLeave);

#line default
#line hidden
                return;
            case 38:

#line 470 "..\..\MainWindow.xaml"
                this.RectangleAuswahl = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 470 "..\..\MainWindow.xaml"
                this.RectangleAuswahl.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.RectangleAuswahl_MouseUp);

#line default
#line hidden

#line 471 "..\..\MainWindow.xaml"
                this.RectangleAuswahl.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RectangleAuswahl_MouseEnter);

#line default
#line hidden

#line 472 "..\..\MainWindow.xaml"
                this.RectangleAuswahl.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RectangleAuswahl_MouseLeave);

#line default
#line hidden
                return;
            case 39:

#line 475 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.Label_MouseUp);

#line default
#line hidden

#line 476 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.Label_MouseEnter);

#line default
#line hidden

#line 477 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.Label_MouseLeave);

#line default
#line hidden
                return;
            case 40:

#line 480 "..\..\MainWindow.xaml"
                this.RectangleAktionen = ((System.Windows.Shapes.Rectangle)(target));

#line default
#line hidden

#line 480 "..\..\MainWindow.xaml"
                this.RectangleAktionen.MouseEnter += new System.Windows.Input.MouseEventHandler(this.RectangleAktionen_MouseEnter);

#line default
#line hidden

#line 481 "..\..\MainWindow.xaml"
                this.RectangleAktionen.MouseLeave += new System.Windows.Input.MouseEventHandler(this.RectangleAktionen_MouseLeave);

#line default
#line hidden

#line 482 "..\..\MainWindow.xaml"
                this.RectangleAktionen.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.RectangleAktionen_MouseUp);

#line default
#line hidden
                return;
            case 41:

#line 484 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseEnter += new System.Windows.Input.MouseEventHandler(this.RectangleAktionen_MouseEnter);

#line default
#line hidden

#line 485 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseLeave += new System.Windows.Input.MouseEventHandler(this.RectangleAktionen_MouseLeave);

#line default
#line hidden

#line 486 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.Label)(target)).MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.RectangleAktionen_MouseUp);

#line default
#line hidden
                return;
            case 42:

#line 495 "..\..\MainWindow.xaml"
                this.LabelUser = ((System.Windows.Controls.Label)(target));

#line default
#line hidden
                return;
            case 43:

#line 496 "..\..\MainWindow.xaml"
                this.ButtonSearchUser = ((System.Windows.Controls.Button)(target));

#line default
#line hidden

#line 496 "..\..\MainWindow.xaml"
                this.ButtonSearchUser.Click += new System.Windows.RoutedEventHandler(this.ButtonSearchUser_Click);

#line default
#line hidden

#line 497 "..\..\MainWindow.xaml"
                this.ButtonSearchUser.GotFocus += new System.Windows.RoutedEventHandler(this.ButtonSearchUser_GotFocus);

#line default
#line hidden
                return;
            case 44:

#line 503 "..\..\MainWindow.xaml"
                this.BtnSuche = ((System.Windows.Controls.Button)(target));

#line default
#line hidden

#line 503 "..\..\MainWindow.xaml"
                this.BtnSuche.Click += new System.Windows.RoutedEventHandler(this.BtnSuche_Click);

#line default
#line hidden
                return;
            case 45:

#line 505 "..\..\MainWindow.xaml"
                this.TextBoxSuchen = ((System.Windows.Controls.TextBox)(target));

#line default
#line hidden

#line 505 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBoxSuchen_MouseLeftButtonDown);

#line default
#line hidden

#line 506 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBoxSuchen_SelectAll);

#line default
#line hidden

#line 508 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TextBoxSuchen_TextChanged);

#line default
#line hidden

#line 509 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.KeyUp += new System.Windows.Input.KeyEventHandler(this.TextBoxSuchen_KeyUp);

#line default
#line hidden

#line 509 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.KeyDown += new System.Windows.Input.KeyEventHandler(this.TextBoxSuchen_KeyDown);

#line default
#line hidden

#line 510 "..\..\MainWindow.xaml"
                this.TextBoxSuchen.GotFocus += new System.Windows.RoutedEventHandler(this.TextBoxSuchen_GotFocus);

#line default
#line hidden
                return;
            case 46:

#line 526 "..\..\MainWindow.xaml"
                this.ImageNeuesGeraet = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 526 "..\..\MainWindow.xaml"
                this.ImageNeuesGeraet.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ButtonNeuesGeraet_Click);

#line default
#line hidden

#line 527 "..\..\MainWindow.xaml"
                this.ImageNeuesGeraet.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageNeuesGeraet_MouseEnter);

#line default
#line hidden

#line 528 "..\..\MainWindow.xaml"
                this.ImageNeuesGeraet.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageNeuesGeraet_MouseLeave);

#line default
#line hidden
                return;
            case 47:

#line 533 "..\..\MainWindow.xaml"
                this.ImageUserSearch = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 533 "..\..\MainWindow.xaml"
                this.ImageUserSearch.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageUserSearch_MouseUp);

#line default
#line hidden

#line 534 "..\..\MainWindow.xaml"
                this.ImageUserSearch.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageUserSearch_MouseEnter);

#line default
#line hidden

#line 535 "..\..\MainWindow.xaml"
                this.ImageUserSearch.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageUserSearch_MouseLeave);

#line default
#line hidden
                return;
            case 48:

#line 540 "..\..\MainWindow.xaml"
                this.ImageSearch = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 540 "..\..\MainWindow.xaml"
                this.ImageSearch.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageSearch_MouseUp);

#line default
#line hidden

#line 541 "..\..\MainWindow.xaml"
                this.ImageSearch.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageSearch_MouseEnter);

#line default
#line hidden

#line 542 "..\..\MainWindow.xaml"
                this.ImageSearch.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageSearch_MouseLeave);

#line default
#line hidden
                return;
            case 49:

#line 547 "..\..\MainWindow.xaml"
                this.ImageObjektBearbeiten = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 547 "..\..\MainWindow.xaml"
                this.ImageObjektBearbeiten.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageObjektBearbeiten_MouseEnter);

#line default
#line hidden

#line 548 "..\..\MainWindow.xaml"
                this.ImageObjektBearbeiten.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageObjektBearbeiten_MouseUp);

#line default
#line hidden

#line 549 "..\..\MainWindow.xaml"
                this.ImageObjektBearbeiten.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageObjektBearbeiten_MouseLeave);

#line default
#line hidden
                return;
            case 50:

#line 552 "..\..\MainWindow.xaml"
                this.ImageObjektBearbeitenInaktiv = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 51:

#line 558 "..\..\MainWindow.xaml"
                this.Discover = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 558 "..\..\MainWindow.xaml"
                this.Discover.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ButtonDiscovery_Click);

#line default
#line hidden

#line 559 "..\..\MainWindow.xaml"
                this.Discover.MouseEnter += new System.Windows.Input.MouseEventHandler(this.Discover_MouseEnter);

#line default
#line hidden

#line 560 "..\..\MainWindow.xaml"
                this.Discover.MouseLeave += new System.Windows.Input.MouseEventHandler(this.Discover_MouseLeave);

#line default
#line hidden
                return;
            case 52:

#line 579 "..\..\MainWindow.xaml"
                this.ComboBoxGruppen = ((System.Windows.Controls.ComboBox)(target));

#line default
#line hidden

#line 579 "..\..\MainWindow.xaml"
                this.ComboBoxGruppen.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxGruppen_SelectionChanged);

#line default
#line hidden
                return;
            case 53:

#line 592 "..\..\MainWindow.xaml"
                this.ImageMinusAuswahl = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 592 "..\..\MainWindow.xaml"
                this.ImageMinusAuswahl.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageMinusAuswahl_Click);

#line default
#line hidden

#line 593 "..\..\MainWindow.xaml"
                this.ImageMinusAuswahl.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageMinusAuswahl_MouseEnter);

#line default
#line hidden

#line 594 "..\..\MainWindow.xaml"
                this.ImageMinusAuswahl.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageMinusAuswahl_MouseLeave);

#line default
#line hidden
                return;
            case 54:

#line 597 "..\..\MainWindow.xaml"
                this.ImageMinusAuswahlInaktiv = ((System.Windows.Controls.Image)(target));

#line default
#line hidden
                return;
            case 55:

#line 601 "..\..\MainWindow.xaml"
                this.ImageLoeschen = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 601 "..\..\MainWindow.xaml"
                this.ImageLoeschen.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageLoeschen_Click);

#line default
#line hidden

#line 602 "..\..\MainWindow.xaml"
                this.ImageLoeschen.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageLoeschen_MouseEnter);

#line default
#line hidden

#line 603 "..\..\MainWindow.xaml"
                this.ImageLoeschen.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageLoeschen_MouseLeave);

#line default
#line hidden
                return;
            case 56:

#line 606 "..\..\MainWindow.xaml"
                this.ImageAlleMarkieren = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 606 "..\..\MainWindow.xaml"
                this.ImageAlleMarkieren.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageAlleMarkieren_Click);

#line default
#line hidden

#line 607 "..\..\MainWindow.xaml"
                this.ImageAlleMarkieren.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageAlleMarkieren_MouseEnter);

#line default
#line hidden

#line 608 "..\..\MainWindow.xaml"
                this.ImageAlleMarkieren.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageAlleMarkieren_MouseLeave);

#line default
#line hidden
                return;
            case 57:

#line 611 "..\..\MainWindow.xaml"
                this.ImageZurueck = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 611 "..\..\MainWindow.xaml"
                this.ImageZurueck.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageZurueck_Click);

#line default
#line hidden

#line 612 "..\..\MainWindow.xaml"
                this.ImageZurueck.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageZurueck_MouseEnter);

#line default
#line hidden

#line 613 "..\..\MainWindow.xaml"
                this.ImageZurueck.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageZurueck_MouseLeave);

#line default
#line hidden
                return;
            case 58:

#line 616 "..\..\MainWindow.xaml"
                this.ImageVorwaerts = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 616 "..\..\MainWindow.xaml"
                this.ImageVorwaerts.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageVorwaerts_Click);

#line default
#line hidden

#line 617 "..\..\MainWindow.xaml"
                this.ImageVorwaerts.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageVorwaerts_MouseEnter);

#line default
#line hidden

#line 618 "..\..\MainWindow.xaml"
                this.ImageVorwaerts.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageVorwaerts_MouseLeave);

#line default
#line hidden
                return;
            case 59:

#line 622 "..\..\MainWindow.xaml"
                this.ImagePointsAuswahl = ((System.Windows.Controls.Image)(target));

#line default
#line hidden

#line 622 "..\..\MainWindow.xaml"
                this.ImagePointsAuswahl.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImagePointsAuswahl_MouseUp);

#line default
#line hidden

#line 623 "..\..\MainWindow.xaml"
                this.ImagePointsAuswahl.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImagePointsAuswahl_MouseEnter);

#line default
#line hidden

#line 624 "..\..\MainWindow.xaml"
                this.ImagePointsAuswahl.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImagePointsAuswahl_MouseLeave);

#line default
#line hidden
                return;
            case 60:

#line 660 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.Import_Click);

#line default
#line hidden
                return;
            case 61:

#line 661 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.Export_Click);

#line default
#line hidden
                return;
            case 62:

#line 663 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.EditGroups_Click);

#line default
#line hidden
                return;
            case 63:

#line 667 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.FontSmaller_Click);

#line default
#line hidden
                return;
            case 64:

#line 668 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.FontBigger_Click);

#line default
#line hidden
                return;
            case 65:

#line 669 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.FontNormal_Click);

#line default
#line hidden
                return;
            case 66:

#line 670 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.FontSmall_Click);

#line default
#line hidden
                return;
            case 67:

#line 671 "..\..\MainWindow.xaml"
                ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.FontBig_Click);

#line default
#line hidden
                return;
            case 68:

#line 699 "..\..\MainWindow.xaml"
                this.ComboBoxFilter = ((System.Windows.Controls.ComboBox)(target));

#line default
#line hidden

#line 699 "..\..\MainWindow.xaml"
                this.ComboBoxFilter.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxFilter_SelectionChanged);

#line default
#line hidden

#line 702 "..\..\MainWindow.xaml"
                this.ComboBoxFilter.DropDownOpened += new System.EventHandler(this.ComboBoxFilter_DropDownOpened);

#line default
#line hidden

#line 703 "..\..\MainWindow.xaml"
                this.ComboBoxFilter.KeyUp += new System.Windows.Input.KeyEventHandler(this.ComboBoxFilter_KeyUp);

#line default
#line hidden
                return;
            case 70:
            
            #line 731 "..\..\MainWindow.xaml"
            this.ComboBoxAktionenFavoriten = ((System.Windows.Controls.ComboBox)(target));
            
            #line default
            #line hidden
            
            #line 731 "..\..\MainWindow.xaml"
            this.ComboBoxAktionenFavoriten.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxAktionenFavoriten_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 71:
            
            #line 737 "..\..\MainWindow.xaml"
            this.TextBoxFilter = ((System.Windows.Controls.TextBox)(target));
            
            #line default
            #line hidden
            
            #line 737 "..\..\MainWindow.xaml"
            this.TextBoxFilter.KeyUp += new System.Windows.Input.KeyEventHandler(this.TextBoxSuchen_KeyUp);
            
            #line default
            #line hidden
            
            #line 738 "..\..\MainWindow.xaml"
            this.TextBoxFilter.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBoxSuchen_MouseLeftButtonDown);
            
            #line default
            #line hidden
            
            #line 739 "..\..\MainWindow.xaml"
            this.TextBoxFilter.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TextBoxFilter_TextChanged);
            
            #line default
            #line hidden
            
            #line 740 "..\..\MainWindow.xaml"
            this.TextBoxFilter.PreviewMouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(this.TextBoxFilter_SelectAll);
            
            #line default
            #line hidden
            
            #line 741 "..\..\MainWindow.xaml"
            this.TextBoxFilter.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.TextBoxFilter_MouseDoubleClick);
            
            #line default
            #line hidden
            return;
            case 72:
            
            #line 754 "..\..\MainWindow.xaml"
            this.ImageFilter = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 754 "..\..\MainWindow.xaml"
            this.ImageFilter.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageFilter_Click);
            
            #line default
            #line hidden
            
            #line 755 "..\..\MainWindow.xaml"
            this.ImageFilter.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageFilter_MouseEnter);
            
            #line default
            #line hidden
            
            #line 756 "..\..\MainWindow.xaml"
            this.ImageFilter.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageFilter_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 73:
            
            #line 759 "..\..\MainWindow.xaml"
            this.ImageX = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 759 "..\..\MainWindow.xaml"
            this.ImageX.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageX_Click);
            
            #line default
            #line hidden
            
            #line 760 "..\..\MainWindow.xaml"
            this.ImageX.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageX_MouseEnter);
            
            #line default
            #line hidden
            return;
            case 74:
            
            #line 774 "..\..\MainWindow.xaml"
            this.ImageDown = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 774 "..\..\MainWindow.xaml"
            this.ImageDown.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageDown_MouseUp);
            
            #line default
            #line hidden
            return;
            case 75:
            
            #line 796 "..\..\MainWindow.xaml"
            this.ImageNeueAktion = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 797 "..\..\MainWindow.xaml"
            this.ImageNeueAktion.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.BtnAktionHinzufuegen_Click);
            
            #line default
            #line hidden
            
            #line 798 "..\..\MainWindow.xaml"
            this.ImageNeueAktion.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageNeueAktion_MouseEnter);
            
            #line default
            #line hidden
            
            #line 799 "..\..\MainWindow.xaml"
            this.ImageNeueAktion.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageNeueAktion_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 76:
            
            #line 802 "..\..\MainWindow.xaml"
            this.ImageAktionBearbeiten = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 802 "..\..\MainWindow.xaml"
            this.ImageAktionBearbeiten.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImageAktionBearbeiten_MouseUp);
            
            #line default
            #line hidden
            
            #line 803 "..\..\MainWindow.xaml"
            this.ImageAktionBearbeiten.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageAktionBearbeiten_MouseEnter);
            
            #line default
            #line hidden
            
            #line 804 "..\..\MainWindow.xaml"
            this.ImageAktionBearbeiten.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageAktionBearbeiten_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 77:
            
            #line 807 "..\..\MainWindow.xaml"
            this.ImageAktionBearbeitenInaktiv = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            return;
            case 78:
            
            #line 811 "..\..\MainWindow.xaml"
            this.ImagePointsAktionen = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 812 "..\..\MainWindow.xaml"
            this.ImagePointsAktionen.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ImagePointsAktionen_MouseUp);
            
            #line default
            #line hidden
            
            #line 813 "..\..\MainWindow.xaml"
            this.ImagePointsAktionen.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImagePointsAktionen_MouseEnter);
            
            #line default
            #line hidden
            
            #line 814 "..\..\MainWindow.xaml"
            this.ImagePointsAktionen.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImagePointsAktionen_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 79:
            
            #line 846 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.MenuItem)(target)).Click += new System.Windows.RoutedEventHandler(this.EditFavorites_Click);
            
            #line default
            #line hidden
            return;
            case 80:
            
            #line 856 "..\..\MainWindow.xaml"
            this.LabelAnzahlAlleObjekte = ((System.Windows.Controls.Label)(target));
            
            #line default
            #line hidden
            
            #line 856 "..\..\MainWindow.xaml"
            this.LabelAnzahlAlleObjekte.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.LabelAnzahlAlleObjekte_MouseUp);
            
            #line default
            #line hidden
            return;
            case 81:
            
            #line 859 "..\..\MainWindow.xaml"
            this.ImageAktualisieren = ((System.Windows.Controls.Image)(target));
            
            #line default
            #line hidden
            
            #line 859 "..\..\MainWindow.xaml"
            this.ImageAktualisieren.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.ObjekteAktualisieren_Click);
            
            #line default
            #line hidden
            
            #line 860 "..\..\MainWindow.xaml"
            this.ImageAktualisieren.MouseEnter += new System.Windows.Input.MouseEventHandler(this.ImageAktualisieren_MouseEnter);
            
            #line default
            #line hidden
            
            #line 861 "..\..\MainWindow.xaml"
            this.ImageAktualisieren.MouseLeave += new System.Windows.Input.MouseEventHandler(this.ImageAktualisieren_MouseLeave);
            
            #line default
            #line hidden
            return;
            case 82:
            
            #line 863 "..\..\MainWindow.xaml"
            this.LabelAnzahlObjekte = ((System.Windows.Controls.Label)(target));
            
            #line default
            #line hidden
            
            #line 863 "..\..\MainWindow.xaml"
            this.LabelAnzahlObjekte.MouseUp += new System.Windows.Input.MouseButtonEventHandler(this.LabelAnzahlObjekte_MouseUp);
            
            #line default
            #line hidden
            return;
            case 83:
            
            #line 865 "..\..\MainWindow.xaml"
            this.ComboBoxPing = ((System.Windows.Controls.ComboBox)(target));
            
            #line default
            #line hidden
            
            #line 865 "..\..\MainWindow.xaml"
            this.ComboBoxPing.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxPing_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 84:
            
            #line 867 "..\..\MainWindow.xaml"
            this.LabelAnzahlAlleAktionen = ((System.Windows.Controls.Label)(target));
            
            #line default
            #line hidden
            return;
            case 85:
            
            #line 876 "..\..\MainWindow.xaml"
            this.ComboBoxF_Tasten = ((System.Windows.Controls.ComboBox)(target));
            
            #line default
            #line hidden
            
            #line 876 "..\..\MainWindow.xaml"
            this.ComboBoxF_Tasten.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ComboBoxF_Tasten_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 86:
            
            #line 880 "..\..\MainWindow.xaml"
            this.ButtonAusfuehrungAbbrechen = ((System.Windows.Controls.Button)(target));
            
            #line default
            #line hidden
            
            #line 880 "..\..\MainWindow.xaml"
            this.ButtonAusfuehrungAbbrechen.Click += new System.Windows.RoutedEventHandler(this.ButtonAusfuehrungAbbrechen_Click);
            
            #line default
            #line hidden
            return;
            case 87:
            
            #line 887 "..\..\MainWindow.xaml"
            this.TextBoxLogFilter = ((System.Windows.Controls.TextBox)(target));
            
            #line default
            #line hidden
            
            #line 887 "..\..\MainWindow.xaml"
            this.TextBoxLogFilter.TextChanged += new System.Windows.Controls.TextChangedEventHandler(this.TextBoxLogFilter_TextChanged);
            
            #line default
            #line hidden
            return;
            case 88:
            
            #line 895 "..\..\MainWindow.xaml"
            this.ListBoxLog = ((System.Windows.Controls.ListBox)(target));
            
            #line default
            #line hidden
            
            #line 895 "..\..\MainWindow.xaml"
            this.ListBoxLog.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.ListBoxLog_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 89:
            
            #line 900 "..\..\MainWindow.xaml"
            ((System.Windows.Controls.Button)(target)).Click += new System.Windows.RoutedEventHandler(this.Button_Click_1);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IStyleConnector.Connect(int connectionId, object target)
        {
            if ((connectionId == 69))
            {
                System.Windows.EventSetter temp3 = new System.Windows.EventSetter();
                temp3.Event = System.Windows.UIElement.MouseMoveEvent;
                temp3.Handler = new System.Windows.Input.MouseEventHandler(this.OnMouseMove);
                ((System.Windows.Style)(target)).Setters.Add(temp3);
            }
        }

        public class aktionsobjekt
        {
            private string privname;
            private string privmac;
            private MaschinenStopp.MainWindow.objekttyp privtyp;

            public string Name
            {
                get
                {
                    return this.privname;
                }
                set
                {
                    this.privname = value;
                }
            }

            public string Mac
            {
                get
                {
                    return this.privmac;
                }
                set
                {
                    this.privmac = value;
                }
            }

            public MaschinenStopp.MainWindow.objekttyp Typ
            {
                get
                {
                    return this.privtyp;
                }
                set
                {
                    this.privtyp = value;
                }
            }
        }

        public class pc_dollar_objekt
        {
            private string privname;
            private string privip;
            private string privdatei;
            private string privmac;

            public string Name
            {
                get
                {
                    return this.privname;
                }
                set
                {
                    this.privname = value;
                }
            }

            public string Mac
            {
                get
                {
                    return this.privmac;
                }
                set
                {
                    this.privmac = value;
                }
            }

            public string IPAdresse
            {
                get
                {
                    return this.privip;
                }
                set
                {
                    this.privip = value;
                }
            }

            public string Datei
            {
                get
                {
                    return this.privdatei;
                }
                set
                {
                    this.privdatei = value;
                }
            }
        }

        public class PcData
        {
            public string Hostname { get; set; }
            public string Mac1 { get; set; }
            public string Mac2 { get; set; }
            public string Mac3 { get; set; }
            public string Comment1 { get; set; }
            public string Comment2 { get; set; }
            public string Comment3 { get; set; }
            public string Comment4 { get; set; }
            public string Type { get; set; }
            public string Farbe { get; set; }
        }

        public partial class AuswahlObjekteFarbe
        {
            public string Hostname { get; set; }
        }

    }
}
