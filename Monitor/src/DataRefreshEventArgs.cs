using System;

/// <summary>
/// 自定义事例参数
/// </summary>
public class DataRefreshEventArgs : EventArgs
{
    /// <summary>
    /// Carries the paging state of a data refresh between the job list and its handler.
    /// </summary>
    private int _selectedIndex;
    private int _currentPage;
    private int _rowsPerPage;
    private int _rowCount;
    private Object _dataSource;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="currentPage"></param>
    /// <param name="rowsPerPage"></param>
    /// <param name="rowCount"></param>
    /// <param name="dataSource"></param>
    /// <param name="selectedIndex"></param>
    public DataRefreshEventArgs(int currentPage, int rowsPerPage, ref int rowCount, Object dataSource, int selectedIndex)
    {
        _currentPage = currentPage;
        _rowsPerPage = rowsPerPage;
        _rowCount = rowCount;
        _dataSource = dataSource;
        _selectedIndex = selectedIndex;
    }

    /// <summary>
    /// 当前页
    /// </summary>
    public int CurrentPage
    {
        get { return _currentPage; }
        set { _currentPage = value; }
    }

    /// <summary>
    /// 每页行数
    /// </summary>
    public int RowsPerPage
    {
        get { return _rowsPerPage; }
        set { _rowsPerPage = value; }
    }

    /// <summary>
    /// 行数
    /// </summary>
    public int RowCount
    {
        get { return _rowCount; }
        set { _rowCount = value; }
    }

    /// <summary>
    /// 所选择项
    /// </summary>
    public int SelectedIndex
    {
        get { return _selectedIndex; }
        set { _selectedIndex = value; }
    }

    /// <summary>
    /// 数据源
    /// </summary>
    public Object DataSource
    {
        get { return _dataSource; }
        set { _dataSource = value; }
    }
}
