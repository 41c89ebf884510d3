using System;
using System.Collections.Generic;
using TalretecOfficeModule;
using TalretecParameterSetModule;

namespace HwordAppModule
{
    /// <summary>
    /// UI控件辅助函数
    /// </summary>
    public class HwordUIHelper : IDisposable
    {
        /// <summary>
        /// Frame proxy supplied by the caller; the disposing path sets it to null, so it must not
        /// be used after Dispose(true).
        /// </summary>
        protected HwordFrameProxy m_Frame;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="frame">主外框代理</param>
        public HwordUIHelper(HwordFrameProxy frame)
        {
            // The frame is stored as given; nothing here checks it for null.
            m_Frame = frame;
        }

        /// <summary>
        /// Only drops the frame reference; the frame object itself is not disposed here.
        /// </summary>
        private void disposeNative()
        {
            m_Frame = null;
        }

        private void disposeManaged()
        {
        }
        
        /// <summary>
        /// 功能范围:public
        /// 
        /// 获得指定控件当前状态的参数配置
        ///
        /// 参数:type - 参数集类型
        ///       groupIndex - 组索引
        ///       itemIndex - 项索引
        /// 返回值:TalretecParameterSet - 从所有参数集中查找满足条件的参数配置
        /// </summary>		
        public virtual TalretecParameterSet GetParameterSet(ParameterType type, int groupIndex, int itemIndex)
        {
            // Default answer is null, meaning no parameter set matched; derived helpers override
            // this with a real lookup.
            return null;
        }
        
        /// <summary>
        /// 功能范围:public
        /// 
        /// 检查一个菜单按钮是否处于打开状态
        ///
        /// 参数:按钮ID
        /// 返回值:True - 处于打开,False - 未处于打开
        /// </summary>		
        public virtual bool IsCheckedAction(int actionId)
        {
            // Default reports every action as unchecked.
            return false;
        }

        /// <summary>
        /// 功能范围:public
        ///
        /// 返回参数里面的几何图形类型
        /// </summary>		
        public virtual int GetGeometryShapeType(int groupIndex, int itemIndex)
        {
            // -1 is the "no shape type" answer that callers must handle.
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        ///
        /// 插入图形
        /// </summary>		
        public virtual void RunInsertShapeAction(int groupIndex, int itemIndex)
        {
        }

        /// <summary>
        /// 功能范围:public
        /// 
        /// 获得指定控件的子项个数
        ///
        /// 参数:ctrlId - 控件ID;
        ///      groupIndex - 当前激活组ID
        /// 返回值:非-1 - 子项个数,-1 - 失败
        /// </summary>	
        public virtual int GetItemCount(int ctrlId, int groupIndex)
        {
            // -1 marks failure, as the summary states, so callers must not treat it as a count.
            return -1;
        }

		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得指定控件的选中子项索引
        ///
        /// 参数:ctrlId - 控件ID;
        ///      groupIndex - 当前激活组ID
        /// 返回值:非-1 - 子项索引,-1 - 失败
        /// </summary>	
        public virtual int GetSelectedItemIndex(int ctrlId, int groupIndex)
        {
            // -1 means no selection or failure, and must never be used as an index.
            return -1;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得指定控件的指定子项的参数配置集
        ///
        /// 参数:ctrlId - 控件ID
        ///      groupIndex - 当前激活组ID
        ///      itemIndex - 子项索引
        ///      [in] set - 参数配置集
        /// 返回值:true - 成功,false - 失败
        /// </summary>
        public virtual bool GetItemSet(int ctrlId, int groupIndex, int itemIndex, TalretecParameterSet set)
        {
            // The caller's set is left untouched and false is reported.
            return false;
        }

		/// <summary>
		/// 功能范围:public
        /// 
        /// 当指定控件的选中子项改变后,应用该项
        ///
        /// 参数:ctrlId - 控件ID
        ///      groupIndex - 当前激活组ID
        ///      itemIndex - 子项索引
        /// 返回值:TRUE - 应用成功,FALSE - 应用失败
        /// </summary>		
        public virtual bool ApplyItem(int ctrlId, int groupIndex, int itemIndex)
        {
            // Nothing is applied; false tells the UI that the change was not taken.
            return false;
        }

		/// <summary>
		/// 功能范围:public
        /// 获得本指定控件对应子项的名字
        /// 参数:ctrlId - 控件ID
        ///      groupIndex - 当前激活组ID
        ///      itemIndex - 要获取显示名的子项
        /// 返回值:UI项名称
        /// </summary>		
        public virtual string GetItemName(int ctrlId, int groupIndex, int itemIndex)
        {
            // Callers must tolerate a null display name.
            return null;
        }

        /// <summary>
        /// 功能范围:public
        /// 
        /// 词库表格中插入生成的表格
        ///
        /// 参数:rows - 行数
        ///      cols - 列数
        /// 返回值:TRUE - 成功,FALSE - 失败
        /// </summary>	
        public virtual bool TableCreateRowCol(int rows, int cols)
        {
            // No table is created in the base helper.
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 
        /// 获得图表样式总数
        ///
        /// 返回值:图表样式总数
        /// </summary>	
        public virtual int GetChartStyleCount()
        {
            // The chart style and layout queries below share -1 as the "unavailable" value.
            return -1;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得图表布局总数
        ///
        /// 返回值:图表布局总数
        /// </summary>	
        public virtual int GetChartLayoutCount()
        {
            return -1;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得图表布局组的组号
        ///
        /// 返回值:组号
        /// </summary>	
        public virtual int GetChartLayoutGroupIndex()
        {
            return -1;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得系列颜色样式的组号和项号
        ///
        /// 参数:groupIndex - 返回组号
        ///      itemIndex - 返回项号
        /// 返回值:true - 成功,false - 失败
        /// </summary>
        public virtual bool GetChartSeriesColorIndex(ref int groupIndex, ref int itemIndex)
        {
            // The ref arguments are left as the caller passed them when false is returned.
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 
        /// 设置最近使用的颜色配置参数
        ///
        /// 参数:set - 用于保存颜色配置
        ///      isPen - 线条颜色(true)或者填充颜色(false)
        /// 返回值:无
        /// </summary>	
        public virtual void SetRecentBrush(TalretecParameterSet set, bool isPen)
        {
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得最近使用的颜色配置参数
        ///
        /// 参数:brushType - 颜色类型,对应HncPenBrushType;
        ///      isPen - 线条颜色(true)或者填充颜色(false)
        /// 返回值:NULL - 获取失败,非NULL - 颜色配置
        /// </summary>			
        public virtual TalretecParameterSet GetRecentBrush(int brushType, bool isPen)
        {
            // Null means no recent brush, matching the documented NULL-on-failure contract.
            return null;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得线型的索引
        /// </summary>
        public virtual int GetDashStyleIndex()
        {
            // The line and effect index getters below all use -1 for "no current index".
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得线条粗细的索引
        /// </summary>
        public virtual int GetThicknessIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得箭头信息的索引
        /// </summary>
        public virtual int GetArrowInfoIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表线型的索引
        /// </summary>
        public virtual int GetChartDashStyleIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表线条粗细的索引
        /// </summary>
        public virtual int GetChartThicknessIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表箭头信息的索引
        /// </summary>
        public virtual int GetChartArrowInfoIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状阴影的索引
        /// </summary>
        public virtual KeyValuePair<int, int> GetShapeShadowIndex()
        {
            // Both halves are -1, so callers checking either key see "unavailable".
            return new KeyValuePair<int, int>(-1, -1);
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状发光的索引
        /// </summary>
        public virtual int GetShapeGlowIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状倒影的索引
        /// </summary>
        public virtual int GetShapeReflectionIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状柔化边缘的索引
        /// </summary>
        public virtual int GetShapeSoftEdgeIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状棱台的索引
        /// </summary>
        public virtual int GetShapeBevelIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表形状阴影的索引
        /// </summary>
        public virtual KeyValuePair<int, int> GetChartShapeShadowIndex()
        {
            return new KeyValuePair<int, int>(-1, -1);
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表形状发光的索引
        /// </summary>
        public virtual int GetChartShapeGlowIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表形状柔化边缘的索引
        /// </summary>
        public virtual int GetChartShapeSoftEdgeIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表的颜色类型
        /// 参数:isPen - 线条颜色(true)或者填充颜色(false)
        /// </summary>
        public virtual int GetChartBrushType(bool isPen)
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表线条的颜色类型
        /// </summary>
        public virtual int GetChartPenBrushType()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得图表格式的索引集合
        /// </summary>
        public virtual Dictionary<int, string> GetChartFormsIndex()
        {
            // A new empty dictionary is returned each call, never null, so callers can enumerate
            // it directly.
            return new Dictionary<int, string>();
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状填充转类型下拉框内的索引信息
        /// </summary>
        /// <returns> UI内表示当前形状填充类型的索引信息 </returns>
        public virtual int GetShapeFillTypeIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状填充转当前类型透明度值
        /// </summary>
        /// <returns> UI内表示当前形状填充类型显示的透明度数值 </returns>
        public virtual int GetShapeFillAlphaValue()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状线条填充转类型下拉框内的索引信息
        /// </summary>
        /// <returns> UI内表示当前形状线条填充类型的索引信息 </returns>
        public virtual int GetShapeLineFillTypeIndex()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得形状线条填充转当前类型透明度值
        /// </summary>
        /// <returns> UI内表示当前形状线条填充类型显示的透明度数值 </returns>
        public virtual int GetShapeLineAlphaValue()
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获得文本填充转类型下拉框内的索引信息
        /// </summary>
        /// <returns> UI内表示当前形状文本填充类型的索引信息 </returns>
        public virtual int GetTextFillTypeIndex()
        {
            return -1;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得指定控件的Value值
        ///
        /// 参数:ctrlId - 控件ID
        /// 返回值:正常时表示获得Value值,出差时返回-1或GetLastError().
        /// </summary>	
        public virtual KeyValuePair<bool,float> GetValue(int ctrlId)
        {
            // The Key false marks the Value 0 as invalid; read Value only when Key is true.
            return new KeyValuePair<bool, float>(false, 0f);
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获得指定控件的Selction值
        ///
        /// 参数:ctrlId - 控件ID
        /// 返回值:正常时表示获得Selction值,.出差时ctrlID=-1或则为GetLastError().
        /// </summary>	
        public virtual KeyValuePair<int,int> GetSelctionIndex(int ctrlId)
        {
            // The pair (-1, -1) signals no selection.
            return new KeyValuePair<int, int>(-1, -1);
        }
		
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获取当前撤销重做的集合
        ///
        /// 参数:undo - 判断是否是撤销(true) OR 重做(false)
        ///      items - 返回结果
        /// 返回值:TRUE - 成功,FALSE - 失败
        /// </summary>	
        public virtual bool GetUndoRedoItem(bool undo, IList<string> items)
        {
            // The items list is not modified when false is returned.
            return false;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获取文档当前的字体类型
        ///
        /// 返回值:当前文档使用的字体名称，如宋体、仿宋等。
        /// </summary>
        public virtual string GetCurrentFont()
        {
            return null;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 
        /// 获取文档当前的字体字号
        ///
        /// 返回值:当前文档使用的字体大小。
        /// </summary>
        public virtual float GetCurrentFontSize()
        {
            // A size of 0 stands for "no current size"; it is not a real font size.
            return 0f;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 
        /// 判断当前字体是否可编辑
        ///
        /// 参数:fontName - 字体名称，如'宋体'、'仿宋'等
        ///       fontType - 字体种类
        /// 返回值:TRUE - 可编辑,FALSE - 不可编辑
        /// </summary>
        public virtual bool IsSafeFont(string fontName, int fontType)
        {
            // Default treats every font as not editable.
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 
        /// 获取文档当前的下划线类型
        ///
        /// 返回值:当前文档使用的下划线类型。
        /// </summary>
        public virtual UnderLineType GetCurrentUnderlineIndex()
        {
            // The default underline is NONE rather than a failure code.
            return UnderLineType.NONE;
        }
		
		/// <summary>获取当前全局语言标识号</summary>
		public virtual int GetCurrentLanguageCode()
		{
            // Language code 0 is the default when no language is known.
            return 0;
		}

        /// <summary>
        /// 功能范围:public
        /// 当前图形是否含有内部阴影
        /// </summary>
        /// <returns>true 包含   false  不包含</returns>
        public virtual bool ContainsInnerShadow()
        {
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 通过指定ctrlId，groupIndex，ItemIndex获取当前数学公式控件下拉列表对应的value值
        /// </summary>
        /// <param name="ctrlId">控件id</param>
        /// <param name="groupIndex">组索引</param>
        /// <param name="itemIndex">项索引</param>
        /// <returns>正常时返回对应的value</returns>
        public virtual int GetMathPresetValue(int ctrlId, int groupIndex, int itemIndex)
        {
           // The math preset queries return 0 as their fallback, unlike the -1 used by the other
           // index getters.
           return 0;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 获取数据公式控件group类型下拉列表项的总数
        ///
        /// 参数:ctrlId - 控件ID
        ///      groupIndex - 组索引
        /// 返回值:正常时返回下拉列表项总数，异常时返回0.
        /// </summary>
        public virtual int GetMathPresetItemCount(int ctrlId, int groupIndex)
        {
            return 0;
        }
	
        /// <summary>
        /// 载入库操作
        /// </summary>
        /// <param name="type">载入库类型</param>
        /// <returns>是否载入成功</returns>
        public virtual bool LoadThemeLibrary(int type)
        {
            return false;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 获取当前库中项的数目,目前用于主题:调用该函数之前需要先调用LoadThemeLibrary()
        ///
        /// 参数:ctrlId - 控件ID
        ///      groupIndex - 组索引
        /// 返回值:库中项的数目
        /// </summary>
        public virtual int GetThemePresetItemCount(int ctrlId, int groupIndex)
        {
            // The summary requires LoadThemeLibrary to be called first; the base helper loads
            // nothing and reports 0 items.
            return 0;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 设置当前用户信息
        ///
        /// 参数:infoType - 信息类型
        ///      userName - 用户名
        /// </summary>
        public virtual void SetUserInfo(UserInfo infoType, string userName)
        {
        }
	
		/// <summary>
		/// 功能范围:public
        /// 获取当前库下标,目前用于主题
        ///
        /// 参数:type - 库类型-HwordBridgeThemeDataLibType定义的主题类型
        /// 返回值:库下标
        /// </summary>
        public virtual int GetCurThemeLibraryIndex(int type)
        {
            return 0;
        }
	
		/// <summary>
		/// 功能范围:public
        /// 获取系统预设表格样式库的索引
        ///
        /// 参数:预设库类型type
        /// 返回值:正数表示系统预设表格样式库的索引,错误时返回-1
        /// </summary>
        public virtual int GetCurTableStyleIndex(int type)
        {
            // -1 is the documented error value for the table style index.
            return -1;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 获取一个图形样式的名称,目前用于图形主题
        ///
        /// 参数:shapeType - HwordShapeType
        /// 返回值:错误时返回NULL.
        /// </summary>
        public virtual string GetShapeName(int shapeType)
        {
            return null;
        }

        /// <summary>
        /// 功能范围:public
        /// 获取一个文件的全路径
        ///
        /// 参数:path - 文件的路径
        /// 返回值:文件的全路径,错误时返回NULL。
        /// </summary>
        public virtual string GetPathToAbsolute(string path)
        {
            // Null means the path could not be resolved.
            return null;
        }
	
        /// <summary>
        /// 功能范围:public
        /// 获取屏幕显示的默认单位
        ///
        /// 返回值:屏幕显示的默认单位。
        /// </summary>
        public virtual UInt32 GetDefualtUnit()
        {
            // Unit 0 is returned when no unit is known.
            return 0;
        }

        ///
        /// 获取文本填充渐变部分的组别
        ///
        /// @return -1表示失败
        /// 
        public virtual int GetGradientGroupType()
        {
			return -1;
        }

        ///
        /// 获取图表形状填充渐变部分的组别
        ///
        /// @return -1表示失败
        /// 
        public virtual int GetChartGradientGroupType()
        {
            return -1;
        }
	
        /// <summary>
        /// 获取图形渐变颜色
        /// </summary>
        public virtual KeyValuePair<int,bool> GetChartGradientBrushIndex()
        {
            // The pair (-1, false) means no gradient brush.
            return new KeyValuePair<int,bool>(-1, false);
        }

        /// <summary>
        /// 功能范围:public
        /// 获取当前操作是更新还是创建基准图形样式
        /// </summary>
        /// <param name="isUpdate">是否由更新触发此操作，true为更新，flase为创建</param>
        /// <param name="isWorkspace">是否获取新建图形样式，true为bubleup，false为lastused</param>
        public virtual void SetUpdateStylePreset(bool isUpdate, bool isWorkspace)
        {
        }

        /// <summary>
        /// 功能范围:public
        /// 获取传入item对应在gallery所处的序列
        /// 参数:itemIndex -  当前条目的序列
        ///      isWorkspace - 是当前条目是否属于workspace
        ///      
        /// </summary>
        public virtual int GetLocalStyleIndex(int itemIndex, bool isWorkspace)
        {
            return -1;
        }

        /// <summary>
        /// 功能范围:public
        /// 获取传入item对应在gallery所处的内容
        /// 参数:styleIndex - 模板名称
        ///      isLocale -  模板名称是否为本地化名称
        ///      isAlias - 是否需要为显示模板名称,目前只和字符串或者语言id类型的模板名称适配
        /// </summary>
        public virtual string GetStyleName(int styleIndex, bool isAlias, bool isLocale)
        {
            return null;
        }

        /// <summary>
        /// 功能范围:public
        /// 获取item对应在tooltips上显示的描述
        /// 参数:styleIndex - 模板名称
        /// </summary>
        public virtual string GetDisplayStyleName(int styleIndex, bool acceptAlternate)
        {
            return null;
        }

        /// <summary>
        /// Chart series and category counts default to 0, so loops over them run no iterations.
        /// </summary>
        public virtual int GetChartSeriesCount()
        {
            return 0;
        }

        public virtual int GetChartCategoryCount()
        {
            return 0;
        }

        /// <summary>
        /// 功能范围:public
        /// 判断当前可被改变图表类型是饼图还是非饼图
        /// </summary>
        public virtual KeyValuePair<int,int> GetChangeChartIndex()
        {
            return new KeyValuePair<int,int>(-1, -1);
        }
		
		/// <summary>
		/// 功能范围:public
        /// 创建图片填充对应的HncParameterSet结构体
        ///
        /// 参数:brushType - 颜色类型
        ///      path - 为图片地址
        /// 返回值:正常时返回图片填充的HncParameterSet结构体
        /// </summary>
        public virtual TalretecParameterSet GetImageBrush(int brushType, string path)
        {
            return null;
        }
		
		/// <summary>
		/// 功能范围:public
        /// 获取添加形状的UI的Index。
        ///
        /// 注.此函数用于判断当前活动的形状，是否可以插入形状，并给出其UI的Index的控制变量
        /// 返回值:返回UI的Index
        /// </summary>
        public virtual KeyValuePair<int,int> GetCurrentAddShapeUIIndex()
        {
            return new KeyValuePair<int,int>(-1, -1);
        }
	
        /// <summary>
        /// 功能范围:public
        /// 判断图表颜色设置是否可用
        /// </summary>		
        public virtual bool IsEnableChartBrush()
        {
            return false;
        }
	
        public virtual int GetChartTextDirection()
        {
            return 0;
        }
	
        /// <summary>
        /// 功能范围:public
        /// 获取指定UI是否是三维图元
        /// </summary>
        public virtual bool Is3DChart()
        {
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 获取可否编辑数据
        /// </summary>
        public virtual bool IsChartDataEnable()
        {
            return false;
        }
	
        /// <summary>
        /// 功能范围:public
        /// 获取是否对图元三位设置属性有效
        /// </summary>
        public virtual bool Is3DChartPenEnable()
        {
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 打开存储文件
        ///
        /// 参数:path - 存储文件路径
        /// 返回值:操作执行成功标志
        ///
        /// </summary>
        public virtual bool StgOpenStorage(string path)
        {
            return false;
        }

        /// <summary>
        /// 功能范围:public
        /// 连接excel数据源
        ///
        /// 参数:dataSource - 数据源
        ///      extendInfo - 扩展信息
        /// 返回值:操作执行成功标志
        ///
        /// </summary>
        public virtual bool DBConnectorOpen(string dataSource, ref string extendInfo)
        {
            return false;
        }

        public virtual bool GetTrendlineErrData()
        {
            return false;
        }
		
        /// <summary>
        /// Dispose(true) runs only disposeNative; disposeManaged runs only on the false path. The
        /// two branches never both run.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                disposeNative();
                // The early return is what keeps disposeManaged off the disposing path.
                return;
            }
            disposeManaged();
        }
		
        /// <summary>
        /// Suppressing finalization after Dispose(true) keeps cleanup from running a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
    
    /// <summary>
    /// EDIT模式的UI控件辅助函数
    /// </summary>
    public class HwordEditorUIHelper : HwordUIHelper
	{
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="frame">主外框代理</param>
		public HwordEditorUIHelper(HwordFrameProxy frame) : base(frame)
		{
        }
        
		/// <summary>
		/// This hides the base method of the same name and clears the shared protected frame field.
		/// </summary>
		private void disposeNative()
		{
			m_Frame = null;
        }
        
		private void disposeManaged()
		{

        }
        
        /// <summary>
        /// The derived cleanup runs first, and base.Dispose gets the same flag from a finally
        /// block, so the base cleanup still runs if the derived step throws.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
		{
            if (bDisposing)
            {
                try
                {
                    disposeNative();
                    // The return still passes through the finally, so base.Dispose(true) always
                    // follows.
                    return;
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            try
            {
                disposeManaged();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }
}
