/*
 * Draws a grid of map sheets, fills each cell by a color code, labels degrees around it, outlines
 * a project polygon on top, and works out which sheets the polygon touches. Start takes the last
 * four Maplist entries as the east, south, west and north boundary sheets and sizes the cells.
 * Paint, or CalArear offscreen, then builds the polygon from Projectpoints, draws the frame and
 * cells, and caches the bitmap by width, height and color mode. Only the first render fills the
 * cell dictionary and collects Num, Arear_list and Landform_list from cells that meet the polygon;
 * later renders only repaint. Mouse handlers highlight and describe cells straight on screen,
 * outside the cached image.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BudgetCompile.Library.Map;
using BudgetCompile.Control.LocusEffects;


namespace BudgetCompile.Control {
    public partial class ProjectSheetControl : UserControl {
        /// <summary>
        /// One vertex of the project polygon; MakeProjPath reads the three Jingdu fields as
        /// degrees, minutes and seconds on the horizontal axis and the Weidu fields the same way on
        /// the vertical axis.
        /// </summary>
        public class MapPoint {
            public int Jingdu_du;
            public int Jingdu_fen;
            public int Jingdu_miao;
            public int Weidu_du;
            public int Weidu_fen;
            public int Weidu_miao;
        }

        /// <summary>
        /// Groups the non-boundary sheets by grid cell under the key "col@row", as given by
        /// GetColRow. It is filled only while firstpaint is true; later renders and the mouse
        /// handlers only read it.
        /// </summary>
        Dictionary<string, List<MapSheet>> sheet = new Dictionary<string, List<MapSheet>>();
        /// <summary>
        /// Chooses which digits of a sheet's Color code pick its brush in GetBrush, and forms the
        /// last part of the image cache key, so each mode keeps its own cached bitmap.
        /// </summary>
        private bool _landformcolor;
        public bool LandFormColor {
            get { return _landformcolor; }
            set { _landformcolor = value; }
        }

        /// <summary>
        /// Column and row of the cell the mouse last highlighted; -1 means no cell is highlighted.
        /// </summary>
        private int last_col = -1;
        private int last_row = -1;

        private MapSheetList _maplist;
        public MapSheetList Maplist {
            get { return _maplist; }
            set { _maplist = value; }
        }

        /// <summary>
        /// Becomes true only when Start finishes without an exception; Paint and the mouse handlers
        /// do nothing while it is false.
        /// </summary>
        private bool start;

        /// <summary>
        /// Number of 10-minute rows between the south and north boundaries; GetColRow and
        /// MakeProjPath count rows down from the top with it.
        /// </summary>
        private int rowCount;
        private int colCount;

        private List<MapPoint> _projectpoint;
        /// <summary>
        /// Project outline in control pixels, rebuilt by MakeProjPath before each render and
        /// redrawn by the mouse handlers after they repaint cells.
        /// </summary>
        private GraphicsPath projpath = new GraphicsPath();

        private MapSheet _westsheet;
        private MapSheet _eastsheet;
        private MapSheet _northsheet;
        private MapSheet _southsheet;
        /// <summary>
        /// True until the first full render has filled the sheet dictionary and the result lists;
        /// it is never set back.
        /// </summary>
        private bool firstpaint = true;
        /// <summary>
        /// Raw Color code of the highlighted cell's first sheet, so the cell can be repainted with
        /// its own brush when the highlight moves on.
        /// </summary>
        private int last_color;
        /// <summary>
        /// Margin in pixels between the control edge and the grid, which leaves room for the degree
        /// labels.
        /// </summary>
        private int Panelwidth = 46;
        /// <summary>
        /// Cell width and height in pixels, set by DoPreWork for the current size; every pixel and
        /// cell calculation uses them.
        /// </summary>
        private int x;
        private int y;
        /// <summary>
        /// Number of grid cells whose rectangle meets the project polygon, counted on the first
        /// render.
        /// </summary>
        private int num;
        private List<decimal> arear_list;
        private List<decimal> landform_list;

        private Pen ProjPen;
        /// <summary>
        /// Rendered bitmaps keyed "width@height@LandFormColor", so a repaint at the same size and
        /// mode draws the stored image instead of redrawing.
        /// </summary>
        private Dictionary<string, Image> imgs = new Dictionary<string, Image>();
        /// <summary>
        /// Gradient brush for the cell under the mouse; its 12 by 12 rectangle sets the size of the
        /// gradient tile.
        /// </summary>
        private Brush _mousebrush = new LinearGradientBrush(new Rectangle(1, 1, 12, 12), Color.Red, Color.White, LinearGradientMode.ForwardDiagonal);
        /// <summary>
        /// Cell brushes cached by the palette number from GetBrush, so each number gets one brush
        /// until the cache is cleared.
        /// </summary>
        private Dictionary<int, Brush> _sysbrushes = new Dictionary<int, Brush>(20);

        public ProjectSheetControl() {
            InitializeComponent();
            // Readies the effects provider that ShowEffect uses for its beacon.
            this.EffectsProvider.Initialize();
        }

        /// <summary>
        /// With isshowdialog false the cells are sized for a virtual 10000 by 10000 area instead of
        /// the control, so DoPreWork caps them at 21 by 14. A null Maplist leaves the state
        /// unchanged; fewer than four sheets throws before the try, so start keeps its old value in
        /// that case.
        /// </summary>
        public void Start(bool isshowdialog = true) {
            if (_maplist != null) {
                Classrify_maps();
                try {
                    DoPreWork(isshowdialog);
                } catch (Exception ex) {
                    start = false;
                    throw ex;
                }
                start = true;
            }
        }

        /// <summary>
        /// The last four Maplist entries are boundary markers in a fixed order: east, south, west,
        /// north. Every other method treats only the entries before them as sheets to draw.
        /// </summary>
        private void Classrify_maps() {
            int count = _maplist.Count;
            if (count >= 4) {
                _eastsheet = _maplist[count - 4];
                _southsheet = _maplist[count - 3];
                _westsheet = _maplist[count - 2];
                _northsheet = _maplist[count - 1];
            } else {
                throw new ArgumentException("Maplist参数值不正确!");
            }
        }

        /// <summary>
        /// Sheet corners are turned into whole minutes (degrees*60 + minutes). The east and north
        /// spans add 15 and 10 minutes because the edge sheet's far side lies one cell beyond its
        /// corner. Cell width is the usable width divided by the number of 15-minute columns, and
        /// cell height is the usable height divided by the number of 10-minute rows.
        /// </summary>
        private void DoPreWork(bool isshowdialog = true) {
            int westdu = _westsheet.WSP_JINGDU_DU * 60 + _westsheet.WSP_JINGDU_FEN;
            int eastdu = _eastsheet.WSP_JINGDU_DU * 60 + _eastsheet.WSP_JINGDU_FEN + 15;
            int width = isshowdialog ? this.Width : 10000;
            x = (width - Panelwidth * 2) / ((eastdu - westdu) / 15);
            colCount = (eastdu - westdu) / 10;

            int southdu = _southsheet.WSP_WEIDU_DU * 60 + _southsheet.WSP_WEIDU_FEN;
            int northdu = _northsheet.WSP_WEIDU_DU * 60 + _northsheet.WSP_WEIDU_FEN + 10;
            int height = isshowdialog ? this.Height : 10000;
            y = (height - Panelwidth * 2) / ((northdu - southdu) / 10);
            rowCount = (northdu - southdu) / 10;

            //调整比例尺，保证所表示的图为30:20,并且x要比y大.
            if (x > y) {
                decimal n = (decimal)x * (decimal)2.0 / (decimal)3.0;
                if ((int)n <= y) {
                    //调整y轴的高度
                    y = (int)n;
                } else {
                    //调整x轴的位置.
                    int x1 = x;
                    while ((int)n > y) {
                        x1--;
                        n = (decimal)x1 * (decimal)2.0 / (decimal)3.0;
                    }
                    x = x1;
                    y = (int)n;
                }
            } else {
                decimal n = (decimal)x * (decimal)2.0 / (decimal)3.0;   //2.0/3.0
                y = (int)n;
            }

            // Cells below 5 by 3 pixels cannot hold the drawing, so the render stops with an
            // exception and start is cleared.
            if (x < 5 || y < 3) {
                start = false;
                throw new ArgumentException("所绘制的图太大或屏幕的绘图区域太小，不能绘制!");
            }
            if (x > 21) {
                x = 21;
                y = 14;
            }
        }

        /// <summary>
        /// Column i counts 15-minute steps east of the west boundary. Row k counts from the top:
        /// with rowCount=3, a sheet on the south boundary gives k=3-0-1=2, the bottom row.
        /// </summary>
        private void GetColRow(MapSheet s, out int i, out int k) {
            //获取调整区域中的计算行列的基准图幅的左下角,东经/北纬
            int westdu = _westsheet.WSP_JINGDU_DU * 60 + _westsheet.WSP_JINGDU_FEN;
            int southdu = _southsheet.WSP_WEIDU_DU * 60 + _southsheet.WSP_WEIDU_FEN;
            int cursdu;
            //获取当前图幅的左下角,东经/北纬
            cursdu = s.WSP_JINGDU_DU * 60 + s.WSP_JINGDU_FEN;
            i = (cursdu - westdu) / 15;
            cursdu = s.WSP_WEIDU_DU * 60 + s.WSP_WEIDU_FEN;
            k = rowCount - (cursdu - southdu) / 10 - 1;
        }

        public List<MapPoint> Projectpoints {
            set { _projectpoint = value; }
            get { return _projectpoint; }
        }

        public int Num {
            get {
                return num;
            }
        }

        /// <summary>
        /// Distinct Quotiety values of the sheets in cells that meet the polygon; it is empty until
        /// a first render has run.
        /// </summary>
        public List<decimal> Arear_list {
            get {
                if (arear_list == null) {
                    arear_list = new List<decimal>();
                }
                return arear_list; ;
            }
        }

        /// <summary>
        /// Each read removes one zero from the list. If the list is then empty, it is refilled with
        /// 1.0 to 5.0 in steps of 0.5, so callers never get an empty list.
        /// </summary>
        public List<decimal> Landform_list {
            get {
                if (landform_list == null) {
                    landform_list = new List<decimal>();
                }
                if (landform_list.Contains((decimal)0.0)) {
                    landform_list.Remove((decimal)0.0);
                }
                if (landform_list.Count == 0) {
                    landform_list.Clear();
                    landform_list.Add((decimal)1.0);
                    landform_list.Add((decimal)1.5);
                    landform_list.Add((decimal)2.0);
                    landform_list.Add((decimal)2.5);
                    landform_list.Add((decimal)3.0);
                    landform_list.Add((decimal)3.5);
                    landform_list.Add((decimal)4.0);
                    landform_list.Add((decimal)4.5);
                    landform_list.Add((decimal)5.0);
                }
                return landform_list;
            }

        }

        /// <summary>
        /// 构建路径图形对象PROPATH
        /// </summary>
        private void MakeProjPath() {
            // With no points the previous path stays as it is.
            if (_projectpoint == null) {
                return;
            }
            List<Point> list = new List<Point>();
            // Horizontally, seconds east of the west boundary are scaled by x pixels per 900
            // seconds (one 15-minute column). A point 450 seconds east with x=21 lands 10 pixels
            // into the grid.
            foreach (MapPoint p in _projectpoint) {
                //获取当前经度差,单位为秒.
                int curjingdu = p.Jingdu_du * 3600 + p.Jingdu_fen * 60 + p.Jingdu_miao; ;
                //获取西界点的经度差,单位为秒.
                int xijiejing = _westsheet.WSP_JINGDU_DU * 3600 + _westsheet.WSP_JINGDU_FEN * 60;
                //获取当前值经度占整个调整区域经度的比例所表示的直线的横坐标:单位为像素
                int jubiaox = (int)(((decimal)(curjingdu - xijiejing)) / (decimal)900 * (decimal)x);
                //获取南界点的纬度差,单位为分.
                int nanjiewei = _southsheet.WSP_WEIDU_DU * 60 + _southsheet.WSP_WEIDU_FEN;
                //获取当前纬度差,单位为分.
                int curweidu = p.Weidu_du * 60 + p.Weidu_fen;
                //获取当前点在所求行列区域的内的第几行
                int hanglie = rowCount - (curweidu - nanjiewei) / 10;
                //当前纬度在所在行内的秒数
                int curweidu_miao = (curweidu - nanjiewei) % 10 * 60 + p.Weidu_miao;
                //获取纬度值占整个行的秒所在的比例.
                decimal hengxiandebili = (decimal)curweidu_miao / (decimal)600.0;
                //算出秒所在的行的Y轴坐标高度
                int hengzuobiao = (int)((decimal)(hanglie * y) - (decimal)y * hengxiandebili);
                Point curp = new Point(jubiaox + Panelwidth, hengzuobiao + Panelwidth);
                list.Add(curp);
            }
            // The path is cleared first so it holds exactly one polygon for the current cell size.
            projpath.Reset();
            projpath.AddPolygon(list.ToArray());
        }

        private void DrawPanel(Graphics g) {
            Region panel = new Region(new Rectangle(0, 0, this.Width, this.Height));
            g.FillRegion(Brushes.White, panel);
            int xx, yy;
            // The east sheet's column plus one and the south sheet's row plus one give the grid
            // size in pixels.
            GetColRow(_eastsheet, out xx, out yy);
            int dtaX = xx * x + x;
            GetColRow(_southsheet, out xx, out yy);
            int dtaY = yy * y + y;


            Pen frame = new Pen(Color.Black);
            g.DrawRectangle(frame, new Rectangle(Panelwidth, Panelwidth, dtaX, dtaY));
            frame.Width = 3;
            // The 3-pixel outer frame sits 5 pixels in from the control edge and surrounds the
            // labels in the margin.
            g.DrawRectangle(frame, new Rectangle(5, 5, dtaX + (Panelwidth - 5) * 2, dtaY + (Panelwidth - 5) * 2));
            int curdu = _westsheet.WSP_JINGDU_DU;
            int curfen = _westsheet.WSP_JINGDU_FEN;
            bool firstfen = true;
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.FitBlackBox;
            Font font = new Font("Arial Unicode MS", 9f);
            bool finished = false;
            int changedheight = 0;
            // Vertical grid lines run from the west boundary to one column past the east sheet. A
            // start with minutes jumps to the next whole degree (110°45' then 111°). After that
            // each step adds 1° and 30 minutes, and an overshoot is clamped once to the east edge
            // so the last line lies on it.
            while ((curdu * 60 + curfen) <= _eastsheet.WSP_JINGDU_DU * 60 + _eastsheet.WSP_JINGDU_FEN + 15)  //开始考虑15这个值
            {
                // This local string hides the field y inside the loop; only x is used for
                // positions here.
                string y = curdu.ToString() + "°";
                if (curfen > 0) {
                    y += curfen.ToString() + "′";
                }
                int westdu = _westsheet.WSP_JINGDU_DU * 60 + _westsheet.WSP_JINGDU_FEN;
                int cursdu = curdu * 60 + curfen;
                int jushu = (cursdu - westdu) / 15;
                g.DrawLine(Pens.Black, new Point(Panelwidth + jushu * x, Panelwidth), new Point(Panelwidth + jushu * x, Panelwidth + dtaY));
                int curheight;
                int heightup;
                // Labels alternate between two heights above and below the grid, so neighbouring
                // labels do not overlap.
                if (changedheight % 2 == 0) {
                    curheight = 8;
                    heightup = Panelwidth + dtaY + 20;
                } else {
                    curheight = 25;
                    heightup = Panelwidth + dtaY + 2;
                }
                changedheight++;
                g.DrawString(y,
                    font, Brushes.Black,
                    new PointF(
                    Panelwidth + jushu * x - 15, curheight), sf);
                g.DrawString(y,
                    font, Brushes.Black,
                    new PointF(Panelwidth + jushu * x - 15, heightup), sf);
                if (curfen > 0 && firstfen != false) {
                    curdu++;
                    curfen = 0;
                    firstfen = false;
                } else {
                    curdu++;
                    curfen += 30;
                    if (curfen >= 60) {
                        curdu++;
                        curfen -= 60;
                    }
                    firstfen = false;
                    if (curdu * 60 + curfen == _eastsheet.WSP_JINGDU_DU * 60 + _eastsheet.WSP_JINGDU_FEN + 15) {
                        finished = true;
                    } else if (!finished && curdu * 60 + curfen > _eastsheet.WSP_JINGDU_DU * 60 + _eastsheet.WSP_JINGDU_FEN + 15) {
                        finished = true;
                        curdu = _eastsheet.WSP_JINGDU_DU;
                        curfen = _eastsheet.WSP_JINGDU_FEN + 15;
                        if (curfen >= 60) {
                            curdu++;
                            curfen -= 60;
                        }
                    }
                }
            }
            // Horizontal lines run upward from the south boundary in 1-degree steps, with a first
            // jump to a whole degree when the start has minutes. An overshoot is clamped to the
            // north edge, 10 minutes past the north sheet's corner.
            int curweidu = _southsheet.WSP_WEIDU_DU;
            int curweifen = _southsheet.WSP_WEIDU_FEN;
            finished = false;
            bool weifen = true;
            while ((curweidu * 60 + curweifen) <= _northsheet.WSP_WEIDU_DU * 60 + _northsheet.WSP_WEIDU_FEN + 10)  //考虑10这个值
            {
                string curWEIDU = curweidu.ToString() + "°";
                if (curweifen > 0) {
                    curWEIDU += curweifen.ToString() + "′";
                }
                int southdu = _southsheet.WSP_WEIDU_DU * 60 + _southsheet.WSP_WEIDU_FEN;
                int cursdu = curweidu * 60 + curweifen;
                int jushu = (cursdu - southdu) / 10;
                g.DrawLine(Pens.Black, new Point(Panelwidth, Panelwidth + dtaY - jushu * y), new Point(Panelwidth + dtaX, Panelwidth + dtaY - jushu * y));
                g.DrawString(curWEIDU, font, Brushes.Black, new PointF(8f, Panelwidth + dtaY - jushu * y - 7), sf);
                // The right-hand label is skipped on the first line and on the line drawn after
                // finished is set; the left-hand label is always drawn.
                if (!weifen && !finished) {
                    g.DrawString(curWEIDU, font, Brushes.Black, new PointF(Panelwidth + dtaX + 3, Panelwidth + dtaY - jushu * y - 7), sf);
                } else {
                    weifen = false;
                }
                if (curweifen > 0) {
                    curweidu++;
                    curweifen = 0;
                } else {
                    curweidu++;
                }
                if (curweidu * 60 + curweifen == _northsheet.WSP_WEIDU_DU * 60 + _northsheet.WSP_WEIDU_FEN + 10) {
                    finished = true;
                } else if (!finished && curweidu * 60 + curweifen > _northsheet.WSP_WEIDU_DU * 60 + _northsheet.WSP_WEIDU_FEN + 10) {
                    finished = true;
                    curweidu = _northsheet.WSP_WEIDU_DU;
                    curweifen = _northsheet.WSP_WEIDU_FEN + 10;
                    if (curweifen >= 60) {
                        curweidu++;
                        curweifen -= 60;
                    }
                }
            }
            frame.Dispose();
            font.Dispose();
            sf.Dispose();
            panel.Dispose();
        }

        /// <summary>
        /// Returns the cached bitmap for the current size and color mode, or null if no render has
        /// stored one yet.
        /// </summary>
        public Image GetImage() {
            if (imgs.ContainsKey(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString())) {
                return imgs[this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString()];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Renders offscreen with the virtual-size cell layout so Num and the result lists can be
        /// filled without showing the control.
        /// </summary>
        public void CalArear() {
            Start(false);
            ProjectSheetControl_Cal();
        }

        /// <summary>
        /// Follows the same steps as Paint but draws onto a 2000 by 2000 scratch bitmap, then
        /// copies it into a bitmap the size of the control for the cache. Both methods use the same
        /// cache key, so whichever renders first supplies the image for that size and mode.
        /// </summary>
        private void ProjectSheetControl_Cal() {
            Bitmap img = new Bitmap(2000, 2000);
            Graphics gs = Graphics.FromImage(img);
            PaintEventArgs e = new PaintEventArgs(gs, new Rectangle());
            if (!start) {
                gs.Dispose();
                img.Dispose();
                return;
            }
            try {
                DoPreWork(false);
            } catch (Exception ex) {
                throw ex;
            }
            MakeProjPath();
            // A cache hit ends the call without touching the result lists, so they keep the values
            // from the first render.
            if (imgs.ContainsKey(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString())) {
                e.Graphics.DrawImage(imgs[this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString()], new Point(0, 0));
                e.Graphics.Dispose();
                img.Dispose();
                ShowEffect();
                return;
            }
            DrawPanel(e.Graphics);
            if (firstpaint) {
                num = 0;
                arear_list = new List<decimal>();
                landform_list = new List<decimal>();
            }
            // Add groups each sheet by its cell on the first render and only fills the cells on
            // later renders.
            for (int i = 0; i < _maplist.Count - 4; i++) {//保证不处理后面四个图幅
                int col;
                int row;
                GetColRow(_maplist[i], out col, out row);
                Add(_maplist[i], col, row, e.Graphics);
            }
            if (ProjPen == null) {
                ProjPen = new Pen(System.Drawing.Color.Black);
                ProjPen.Width = 3;
            }
            e.Graphics.DrawPath(ProjPen, projpath);
            //get image
            Image image = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(image);
            g.DrawImage(img, new Point(0, 0));

            IntPtr dc1 = g.GetHdc();
            g.ReleaseHdc(dc1);
            g.Dispose();
            // Stores the copy cropped to the control's size; the scratch bitmap is disposed below.
            if (!imgs.ContainsKey(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString())) {
                imgs.Add(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString(), image);
            }

            // Only the first render goes on to intersect cells with the polygon; later renders
            // stop here.
            if (!firstpaint) {
                e.Graphics.Dispose();
                img.Dispose();
                ShowEffect();
                return;
            }
            // Each cell rectangle is intersected with a region made from the polygon. Any overlap
            // counts the cell once in num and adds its sheets' distinct Quotiety values, plus
            // Class values in the range (0, 5], to the lists.
            foreach (KeyValuePair<string, List<MapSheet>> item in sheet) {
                Region r = new Region(projpath);
                string key = item.Key;
                string[] s = key.Split(new char[] { '@' });
                Rectangle cur = new Rectangle(x * int.Parse(s[0]) + Panelwidth, y * int.Parse(s[1]) + Panelwidth, x, y);
                r.Intersect(cur);
                if (!r.IsEmpty(e.Graphics)) {
                    if (firstpaint) {
                        List<MapSheet> list = item.Value;
                        foreach (MapSheet sht in list) {
                            if (!arear_list.Contains(sht.Quotiety)) {
                                arear_list.Add(sht.Quotiety);
                            }
                            if (!landform_list.Contains(sht.Class) && sht.Class > (decimal)0.0 && sht.Class <= (decimal)5.0) {
                                landform_list.Add(sht.Class);
                            }
                        }
                        num++;
                    }
                }
                r.Dispose();
            }
            if (firstpaint) {
                firstpaint = false;
            }
            // Brushes made from ARGB values belong to this control and are disposed. Known-color
            // brushes from Brushes are shared and left alone; the dictionary is then replaced so
            // GetBrush makes new ones.
            if (_sysbrushes.Count > 0) {
                foreach (Brush b in _sysbrushes.Values) {
                    if (!((SolidBrush)b).Color.IsKnownColor) {  //系统画刷(Brushes)不能释放
                        b.Dispose();
                    }
                }
                _sysbrushes = new Dictionary<int, Brush>();
            }
            e.Graphics.Dispose();
            img.Dispose();
            ShowEffect();
        }

        /// <summary>
        /// Cell size is recomputed from the current control size on every paint, so a resize gets a
        /// new layout and a new cache key.
        /// </summary>
        private void ProjectSheetControl_Paint(object sender, PaintEventArgs e) {
            if (!start) {
                return;
            }
            try {
                DoPreWork(true);
            } catch (Exception ex) {
                throw ex;
            }
            MakeProjPath();
            if (imgs.ContainsKey(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString())) {
                e.Graphics.DrawImage(imgs[this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString()], new Point(0, 0));
                ShowEffect();
                return;
            }
            //get image
            Image image = new Bitmap(this.Width, this.Height);
            Graphics g = Graphics.FromImage(image);
            DrawPanel(g);
            if (firstpaint) {
                num = 0;
                arear_list = new List<decimal>();
                landform_list = new List<decimal>();
            }
            for (int i = 0; i < _maplist.Count - 4; i++)  //保证不处理后面四个图幅
            {
                int col;
                int row;
                GetColRow(_maplist[i], out col, out row);
                Add(_maplist[i], col, row, g);
            }
            if (ProjPen == null) {
                ProjPen = new Pen(Color.Black);
                ProjPen.Width = 3;
            }
            g.DrawPath(ProjPen, projpath);
            // The new bitmap is shown and then cached, so it must not be disposed here.
            e.Graphics.DrawImage(image, new Point(0, 0));

            IntPtr dc1 = g.GetHdc();
            g.ReleaseHdc(dc1);
            g.Dispose();
            if (!imgs.ContainsKey(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString())) {
                imgs.Add(this.Width.ToString() + "@" + this.Height.ToString() + "@" + _landformcolor.ToString(), image);
            }

            if (!firstpaint) {
                ShowEffect();
                return;
            }
            foreach (KeyValuePair<string, List<MapSheet>> item in sheet) {
                Region r = new Region(projpath);
                string key = item.Key;
                string[] s = key.Split(new char[] { '@' });
                Rectangle cur = new Rectangle(x * int.Parse(s[0]) + Panelwidth, y * int.Parse(s[1]) + Panelwidth, x, y);
                r.Intersect(cur);
                // Same polygon and cell intersection as ProjectSheetControl_Cal, so the first
                // on-screen paint fills Num and the lists as well.
                if (!r.IsEmpty(e.Graphics)) {
                    if (firstpaint) {
                        List<MapSheet> list = item.Value;
                        foreach (MapSheet sht in list) {
                            if (!arear_list.Contains(sht.Quotiety)) {
                                arear_list.Add(sht.Quotiety);
                            }
                            if (!landform_list.Contains(sht.Class) && sht.Class > (decimal)0.0 && sht.Class <= (decimal)5.0) {
                                landform_list.Add(sht.Class);
                            }
                        }
                        num++;
                    }
                }
                r.Dispose();
            }
            if (firstpaint) {
                firstpaint = false;
            }
            if (_sysbrushes.Count > 0) {
                foreach (Brush b in _sysbrushes.Values) {
                    if (!((SolidBrush)b).Color.IsKnownColor) {  //系统画刷(Brushes)不能释放
                        b.Dispose();
                    }
                }
                _sysbrushes = new Dictionary<int, Brush>();
            }
            ShowEffect();
        }

        private Form _parentform;

        public Form Parentform {
            set { _parentform = value; }
        }


        /// <summary>
        /// Needs a parent form and a polygon of at least three points. The beacon goes to the
        /// center of the polygon's bounding box, converted to screen coordinates.
        /// </summary>
        public void ShowEffect() {
            if (_parentform != null && projpath.PointCount > 2) {
                RectangleF rt = projpath.GetBounds();
                Rectangle b = new Rectangle((int)rt.X, (int)rt.Y, (int)rt.Width, (int)rt.Height);
                Point beaconScreenLocation = this.PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
                EffectsProvider.ShowLocusEffect(_parentform, beaconScreenLocation, "DefaultBeacon");
            }
        }

        /// <summary>
        /// In landform mode the palette number is the last two digits of the code, otherwise the
        /// digits from hundreds up. Example: 2113 gives 13 (207,143,12) in landform mode and 21
        /// (106,186,234) otherwise. Numbers not listed fall back to Silver.
        /// </summary>
        private Brush GetBrush(int color) {
            int t;
            if (_landformcolor) {
                t = color % 100;
            } else {
                t = color / 100;
            }
            if (!_sysbrushes.ContainsKey(t)) {
                Brush bs = System.Drawing.Brushes.Silver;
                // The numbers tested below are all different, so at most one assignment applies.
                if (t == 10) {
                    bs = new SolidBrush(Color.FromArgb(162, 139, 199));
                }
                if (t == 11 || t == 21) {
                    bs = new SolidBrush(Color.FromArgb(106, 186, 234));
                }
                if (t == 12 || t == 25) {
                    bs = new SolidBrush(Color.FromArgb(247, 247, 0));
                }
                if (t == 13 || t == 30) {
                    bs = new SolidBrush(Color.FromArgb(207, 143, 12));
                }
                if (t == 14 || t == 31) {
                    bs = new SolidBrush(Color.FromArgb(250, 97, 112));
                }
                if (t == 15 || t == 24) {
                    bs = (System.Drawing.Brushes.Green);
                }
                if (t == 16 || t == 32) {
                    bs = new SolidBrush(Color.FromArgb(251, 214, 85));
                }
                if (t == 17 || t == 35) {
                    bs = new SolidBrush(Color.FromArgb(162, 13, 95));
                }
                if (t == 18 || t == 40) {
                    bs = new SolidBrush(Color.FromArgb(120, 38, 164));
                }
                if (t == 19 || t == 45) {
                    bs = new SolidBrush(Color.FromArgb(255, 202, 166));
                }
                if (t == 20 || t == 44) {
                    bs = (Brushes.Red);
                }
                if (t == 99) {
                    bs = (Brushes.DeepPink);
                }
                if (t == 50) {
                    bs = (Brushes.SteelBlue);
                }
                _sysbrushes.Add(t, bs);
            }
            return _sysbrushes[t];
        }

        /// <summary>
        /// On the first render only the first sheet in a cell fills it, and later sheets in that
        /// cell are only added to its list. On later renders a cell already in the dictionary is
        /// filled with its first sheet's color, and each sheet in the cell repaints it. The fill is
        /// inset one pixel on each side, which leaves the grid lines visible.
        /// </summary>
        private void Add(MapSheet map, int i, int k, Graphics g) {
            if (firstpaint) {
                if (!sheet.ContainsKey(i.ToString() + "@" + k.ToString())) {
                    List<MapSheet> list = new List<MapSheet>();
                    list.Add(map);
                    sheet.Add(i.ToString() + "@" + k.ToString(), list);
                    Rectangle rect = new Rectangle(x * i + 1 + Panelwidth, y * k + 1 + Panelwidth, x - 2, y - 2);
                    g.FillRectangle(GetBrush(map.Color), rect);
                } else {
                    List<MapSheet> list = sheet[i.ToString() + "@" + k.ToString()];
                    list.Add(map);
                }
            } else {
                if (sheet.ContainsKey(i.ToString() + "@" + k.ToString())) {
                    List<MapSheet> list = sheet[i.ToString() + "@" + k.ToString()];
                    Rectangle rect = new Rectangle(x * i + 1 + Panelwidth, y * k + 1 + Panelwidth, x - 2, y - 2);
                    g.FillRectangle(GetBrush(list[0].Color), rect);
                }
            }
        }

        private void ProjectSheetControl_MouseMove(object sender, MouseEventArgs e) {
            if (!start) {
                return;
            }
            // Math.Floor makes points in the left or top margin give negative indexes, which never
            // match a cell key.
            int i = (int)Math.Floor((double)(e.X - Panelwidth) / x);
            int k = (int)Math.Floor((double)(e.Y - Panelwidth) / y);
            
            // Draws straight on the screen rather than into the cache, so the next paint from the
            // cache removes the highlight.
            if (sheet.ContainsKey(i.ToString() + "@" + k.ToString())) {
                Graphics g = this.CreateGraphics();
                // The previous cell is restored with its own brush before the new one is
                // highlighted.
                if (last_col != -1) {
                    Rectangle rect = new Rectangle(x * last_col + 1 + Panelwidth, y * last_row + 1 + Panelwidth, x - 2, y - 2);
                    g.FillRectangle(GetBrush(last_color), rect);
                }
                Rectangle rect2 = new Rectangle(x * i + 1 + Panelwidth, y * k + 1 + Panelwidth, x - 2, y - 2);
                g.FillRectangle(_mousebrush, rect2);
                last_col = i;
                last_row = k;
                if (sheet.ContainsKey(i.ToString() + "@" + k.ToString())) {
                    List<MapSheet> list = sheet[i.ToString() + "@" + k.ToString()];
                    if (list.Count > 0) {
                        last_color = list[0].Color;
                    }
                }
                // The fills cover the polygon outline, so it is drawn again on top.
                g.DrawPath(ProjPen, projpath);
                g.Dispose();
            }
        }

        private void ProjectSheetControl_MouseClick(object sender, MouseEventArgs e) {
            if (!start) {
                return;
            }
            int i = (int)Math.Floor((double)(e.X - Panelwidth) / x);
            int k = (int)Math.Floor((double)(e.Y - Panelwidth) / y);
            // Lists every sheet grouped in the clicked cell, one block of fields per sheet.
            if (sheet.ContainsKey(i.ToString() + "@" + k.ToString())) {
                string str = "\n";
                List<MapSheet> list = sheet[i.ToString() + "@" + k.ToString()];
                foreach (MapSheet s in list) {
                    str += "图幅编号:" + s.Number + "\n";
                    str += "名称:" + s.MapName + "\n";
                    str += "区带:" + s.ArearName + "\n";
                    str += "大区:" + s.Borough.ToString() + "\n";
                    str += "调整系数:" + s.Quotiety.ToString() + "\n";
                }

                toolTip1.Show(str, this);
            }
        }

        /// <summary>
        /// Restores the last highlighted cell and redraws the outline. last_col is kept, so a later
        /// restore only repaints the same cell again.
        /// </summary>
        private void ProjectSheetControl_MouseLeave(object sender, EventArgs e) {
            if (!start) {
                return;
            }
            Graphics g = this.CreateGraphics();
            if (last_col != -1) {
                Rectangle rect = new Rectangle(x * last_col + 1 + Panelwidth, y * last_row + 1 + Panelwidth, x - 2, y - 2);
                g.FillRectangle(GetBrush(last_color), rect);
            }
            g.DrawPath(ProjPen, projpath);
            g.Dispose();
        }

        /// <summary>
        /// Cell size changes with the control, so the remembered highlight is dropped; otherwise
        /// MouseMove or MouseLeave would repaint a cell from the previous layout.
        /// </summary>
        private void ProjectSheetControl_Resize(object sender, EventArgs e) {
            if (start) {
                last_col = -1;
                last_row = -1;
            }
        }
    }
}
