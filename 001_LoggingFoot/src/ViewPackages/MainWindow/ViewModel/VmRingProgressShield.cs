/*
 * Shows a ring of fading circles over a translucent shield while work is in progress. Startup
 * loads the view, binds it to this object, builds the ring and keeps its circles in a list. Start
 * shows the shield and schedules a timer, and each tick shifts which circle carries which opacity.
 * Stop halts the timer and collapses the shield. Because timer callbacks run on a thread-pool
 * thread, each circle sends its opacity change through the dispatcher it captured when it was
 * created.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using LoggingFoot.Domain.Data;
using LoggingFoot.ViewPackages.Base;

namespace LoggingFoot.ViewPackages.MainWindow.ViewModel
{
  public class VmRingProgressShield : ViewModelBase, IChildViewModel
  {
    private String _VIEW_URI = VmViewDefinitions.RootURI + "mainwindow/view/vwRingProgressShield.xaml";
    
    /// <summary>
    /// Created without a due time or period, so it stays idle until Start calls Change.
    /// </summary>
    private Timer _timer;
    /// <summary>
    /// Rotation offset into the circle list, advanced once per tick and kept between zero and count
    /// minus one.
    /// </summary>
    private int _circleIndex = 0;
    private List<CircleShape> _circleShapeList = new List<CircleShape>();
    
    public UserControl RingProgressControl
    {
      get { return GetPropertyData(() => this.RingProgressControl); }
      set { SetPropertyData(value, () => this.RingProgressControl); }
    }
    public Grid RingProgress
    {
      get { return GetPropertyData(() => this.RingProgress); }
      set { SetPropertyData(value, () => this.RingProgress); }
    }
    public Brush SheildBackColor
    {
      get { return GetPropertyData(() => this.SheildBackColor); }
      set { SetPropertyData(value, () => this.SheildBackColor); }
    }
    public double SheildOpacity
    {
      get { return GetPropertyData(() => this.SheildOpacity); }
      set { SetPropertyData(value, () => this.SheildOpacity); }
    }
    public Visibility SheildVisibility
    {
      get { return GetPropertyData(() => this.SheildVisibility); }
      set { SetPropertyData(value, () => this.SheildVisibility); }
    }

    #region [  Inherited Operations  ]

    public override void Startup(Object context)
    {
      // Create UI
      UserControl control = CreateView<UserControl>(_VIEW_URI);
      // When the view cannot be created, the ring and timer are not built, so Start and Stop then
      // only change the shield's visibility.
      if(control is null == false)
      {
        RingProgressControl = control;

        // Binding 설정
        RingProgressControl.DataContext = this;

        _timer = new Timer(_OnTimerCallback);

        // 원형 Progress bar 만들기
        double progressRadius = 48;
        int progressCount = 10;
        double progressCircleRadius = 14;
        var progressColor = Brushes.LightSkyBlue;
        // The out argument replaces the list field, so the timer callback updates the same circles
        // that sit in the grid.
        RingProgress = _CreateRingProgress(progressRadius, progressCount, progressCircleRadius, progressColor, out _circleShapeList);

        SheildBackColor = Brushes.Black;
        SheildOpacity = 0.2;
      }
    }


    public override void Exit()
    {
      // Resource 회수
      _timer?.Dispose();
      // Cleared after disposal so later Start or Stop calls skip the timer through the null check.
      _timer = null;
    }

    #endregion //  Inherited Operations

    #region [  Events  ]

    protected override void _UpdateDomainData(IDomainDataAccessor dda)
    {
      // The dynamic cast picks the _UpdateView overload that matches the accessor's runtime type.
      _UpdateView((dynamic)dda);
    }
    #endregion //  Events

    #region [  Services  ]

    public void Start(int delay, int interval)
    {
      SheildVisibility = Visibility.Visible;
      _timer?.Change(delay, interval);
    }

    public void Stop()
    {
      // Stopping through Change, rather than disposing, lets a later Start reuse the same timer.
      _timer?.Change(Timeout.Infinite, Timeout.Infinite);
      SheildVisibility = Visibility.Collapsed;
    }

    // 원형 Progress Shape 생성
    private Grid _CreateRingProgress(double radius, int num, double cr,
                                     Brush color, out List<CircleShape> list)
    {
      Grid grid = new Grid();
      list = new List<CircleShape>();

      grid.VerticalAlignment = VerticalAlignment.Center;
      grid.HorizontalAlignment = HorizontalAlignment.Center;

      // The centre is offset by the radius so that circle centres never go negative; with radius
      // 48 and 10 circles, circle 0 sits at (96, 48) and circle 5 at (0, 48), and the starting
      // opacities run from 0.1 to 1.0.
      double x = radius;
      double y = radius;

      double degreeToRadians = Math.PI / 180;

      // Position 구하기
      double interval = 360.0 / num;
      for (int index = 0; index < num; index++)
      {
        // opacity is only a fade weight, (index+1)/num of a full turn, passed as the starting opacity;
        // radian is the angle in radians.
        double opacity = interval * (index + 1);
        double radian = interval * index * degreeToRadians;

        double posX = x + radius * Math.Cos(radian);
        double posY = y + radius * Math.Sin(radian);

        CircleShape circle = new CircleShape(index, cr, opacity / 360, posX, posY, color);
        list.Add(circle);

        grid.Children.Add(circle.Shape);
      }

      return grid;
    }

    private void _OnTimerCallback(Object state)
    {
      int count = _circleShapeList.Count;

      _circleIndex++;
      // After wrap-around the ring starts again at offset 0, so it cycles through all offsets.
      if (_circleIndex >= count)
        _circleIndex = 0;

      double interval = 360.0 / count;
      for (int index = 0; index < count; index++)
      {
        double opacity = interval * (index + 1);
        // Example with 10 circles and offset 3: index 0 gives circle 3 an opacity of 0.1, and
        // index 7 gives circle 0 an opacity of 0.8. At start-up circle 9 is the brightest; after
        // the first tick it is circle 0, so the bright spot moves one circle forward per tick.
        int i = (_circleIndex + index) % count;
        _circleShapeList[i].SetOpacity(opacity / 360);
      }
    }

    #endregion  //  Services
  }

  // 원
  public class CircleShape
  {
    public int InstanceNo { get; set; }
    public Path Shape { get; set; }
    private EllipseGeometry _geometry { get; set; }

    private System.Windows.Threading.Dispatcher _dispatcher { get; set; }

    public CircleShape(int index, double radius, double opacity, double cx, double cy, Brush color)
    {
      InstanceNo = index;
      _geometry = new EllipseGeometry(new Point(cx, cy), radius, radius);
      Shape = new Path() { Data = _geometry, Fill = color, Opacity = opacity };

      // Captures the dispatcher of the thread that builds the Path, so circles must be created on
      // the thread that owns the view.
      _dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
    }

    // Opacity 값 변경
    public void SetOpacity(double opacity)
    {
      // Invoke blocks the timer thread until the owning thread has applied the value, because
      // setting Opacity from the pool thread is not allowed for a DispatcherObject.
      _dispatcher.Invoke(() =>
                            {
                              return Shape.Opacity = opacity;
                            });
    }
  }
}
