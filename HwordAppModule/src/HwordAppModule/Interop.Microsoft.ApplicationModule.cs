/*
 * Declares five integer-backed enums for the namespace: parameter kinds, selection kinds, story
 * kinds, underline styles and user-info fields. There is no logic here. All values are explicit
 * except in StoryType, so renumbering any member changes the numbers that code or stored data
 * depends on.
 */
namespace HwordAppModule
{
	/// <summary>
	/// Values run without gaps from -1 (None) to 74, so appending members after UnderLineColor
	/// leaves every existing number unchanged.
	/// </summary>
	public enum ParameterType
	{
		//공통.
		None = -1,
		/// <summary>
		/// UIIndex is 0, so a default-initialized ParameterType is UIIndex, not None.
		/// </summary>
		UIIndex = 0,

		DrawShapeHandler = 1,
		CharShapeHandler = 2,
		ColorSchemeCurrentDoc = 3,
		FillColor = 4,
		OutlineColor = 5,
		ShapeShadowFillColor = 6,
		ShapeGlowFillColor = 7,
		ShapeStyle = 8,
		ShapeGradation = 9,
		ShapeTextureBrush = 10,
		ShapeHatchBrush = 11,

		ShapeBounds = 12,	//도형의 도곽 정보를 뽑아오도록
		DashStyle = 13,

		Arrow = 14,
		ShapeShadow = 15,
		ShapeReflection = 16,
		ShapeGlow = 17,
		ShapeSoftEdge = 18,
		FillOverlay = 19,
		ShapeBevel = 20,
		ShapeRotation3D = 21,

		TextStyle = 22,
		TextOutlineColor = 23,
		TextFillColor = 24,
		TextShadowFillColor = 25,
		TextGlowFillColor = 26,
		TextGradation = 27,
		TextOutlineStyle = 28,
		TextOutlineWidth = 29,
		TextOutlineAlpha = 30,

		TextShadowWorkspace = 31,

		TextGlowWorkspace = 32,
		TextReflectionWorkspace = 33,

		PictureRecolor = 34,
		PictureBrightness = 35,
		PictureContrast = 36,

		BackgroundStyle = 37,
		Theme = 38,
		ColorScheme = 39,

		TableFillBackgroundColor = 40,
		TableBorderColor = 41,
		TableDashStyle = 42,

		CharBullet = 43,
		NumberBullet = 44,

		ChartSet = 45,
		ChartValueAxisSet = 46,
		ChartCategoryAxisSet = 47,
		ChartDateAxisSet = 48,
		ChartSeriesSet = 49,
		ChartLegendSet = 50,
		ChartDataLabelSet = 51,

		ChartOutlineColor = 52,
		ChartShapeColor = 53,

		ChartShapeLineThickness = 54,
		ChartFillBrush = 55,
		ChartSolidBrush = 56,
		ChartGradientPresetBrush = 57,

		ShapeGradientBrush = 58,

		ChartRecentBrush = 59,
		ChartRecentPen = 60,

		ChartDefaultBrush = 61,
		ChartDefaultPen = 62,

		ChartEffects = 63,

		//배경 관련.
		BackgroundFill = 64,

		//두가지 배경관련부 중 하나.
		BackgroundFillColor = 65,
		BackgroundFillPatternForegroundColor = 66,
		BackgroundFillPatternBackgroundColor = 67,

		//배경 관련부 끝.
		ChartHatchBrush = 68,
		ChartShapeShadowFillColor = 69,
		ChartShapeGlowFillColor = 70,

		//차트 텍스트 효과 관련
		TextEffectHandler = 71,
		ChartTrendline = 72,
		ChartErrorBar = 73,
		UnderLineColor = 74,
	}

	/// <summary>
	/// Numbering starts at 200, so no value overlaps ParameterType's range of -1 to 74. It is
	/// contiguous only from 200 to 214, then jumps to 236, 246 and 247. A default-initialized
	/// SelectionType is 0, which matches no member.
	/// </summary>
	public enum SelectionType
	{
		SELECTION_NONE = 200,
		SELECTION_SHAPE = 201,
		SELECTION_TABLE = 202,
		SELECTION_ROWS = 203,
		SELECTION_COLUMNS = 204,
		SELECTION_CELLS = 205,
		SELECTION_TEXTS = 206,
		SELECTION_MULTI = 207,
		SELECTION_BLOCK_TEXTS = 208,
		SELECTION_PICTURE = 209,
		SELECTION_CHART = 210,
		SELECTION_INSERT_OBJECT = 211,
		SELECTION_LINKED_OBJECT = 212,
		SELECTION_HORIZONTAL_LINE = 213,
		SELECTION_TEXTBOX_AND_TABLE = 214,
		SELECTION_FRAME = 236,
		SELECTION_DIAGRAM = 246,
		SELECTION_NOT_PRIMITIVE = 247,
	}

	/// <summary>
	/// Members take implicit values 0 through 9 in declaration order, so STORY_TYPE_NONE is 9 and
	/// the default value is STORY_TYPE_MAINTEXT. Inserting a member shifts every later value.
	/// </summary>
	public enum StoryType
	{
		STORY_TYPE_MAINTEXT,
		STORY_TYPE_HEADERFOOTERS,
		STORY_TYPE_COMMENTS,
		STORY_TYPE_ENDNOTES,
		STORY_TYPE_FOOTNOTES,
		STORY_TYPE_BODY_TEXTFRAMES,
		STORY_TYPE_HEADER_TEXTFRAMES,
		STORY_TYPE_TASK,
		STORY_TYPE_DOC_PARTS,
		STORY_TYPE_NONE
	}

	public enum UnderLineType
	{
		/// <summary>
		/// DONTCARE (-1) is kept apart from NONE (0), so a default-initialized value means no
		/// underline rather than DONTCARE.
		/// </summary>
		DONTCARE = -1,
		NONE = 0,
		WORDS = 1,
		SINGLE = 2,
		DOUBLE = 3,
		THICK = 4,
		DOTTED = 5,
		DOTTED_HEAVY = 6,
		DASH = 7,
		DASHED_HEAVY = 8,
		DASH_LONG = 9,
		DASH_LONG_HEAVY = 10,
		DOT_DASH = 11,
		DASH_DOT_HEAVY = 12,
		DOT_DOT_DASH = 13,
		DASH_DOT_DOT_HEAVY = 14,
		WAVE = 15,
		WAVY_HEAVY = 16,
		WAVY_DOUBLE = 17
	}

	/// <summary>
	/// Members are numbered 0 to 2, so the default value is UserName.
	/// </summary>
	public enum UserInfo
	{
		UserName = 0,
		Manager = 1,
		Company = 2
	}
}
