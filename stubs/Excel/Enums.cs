// Stand-in for the enums of Excel's interop assembly (Microsoft.Office.Interop.Excel): only the
// members the add-in names, with Excel's numeric values.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation { xlCalculationAutomatic = -4105, xlCalculationManual = -4135 }
    public enum XlSheetVisibility { xlSheetVisible = -1, xlSheetHidden = 0, xlSheetVeryHidden = 2 }
    public enum XlDirection { xlUp = -4162, xlToLeft = -4159 }
    public enum XlInsertShiftDirection { xlShiftDown = -4121, xlShiftToRight = -4161 }
    public enum XlDeleteShiftDirection { xlShiftUp = -4162, xlShiftToLeft = -4159 }
    public enum XlInsertFormatOrigin { xlFormatFromLeftOrAbove = 0, xlFormatFromRightOrBelow = 1 }
    public enum XlHAlign { xlHAlignCenter = -4108, xlHAlignCenterAcrossSelection = 7 }
    public enum XlVAlign { xlVAlignCenter = -4108 }
    public enum XlLineStyle { xlContinuous = 1, xlDash = -4115, xlLineStyleNone = -4142 }
    public enum XlBorderWeight { xlThin = 2 }
    public enum XlBordersIndex { xlEdgeLeft = 7, xlEdgeTop = 8, xlEdgeBottom = 9, xlEdgeRight = 10, xlInsideVertical = 11, xlInsideHorizontal = 12 }
    public enum XlThemeColor { xlThemeColorAccent4 = 8, xlThemeColorAccent5 = 9, xlThemeColorAccent6 = 10 }
    public enum XlPattern { xlPatternNone = -4142 }
    public enum XlFindLookIn { xlValues = -4163 }
    public enum XlLookAt { xlPart = 2 }
    public enum XlSearchOrder { xlByColumns = 2 }
    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }
    public enum XlReferenceStyle { xlA1 = 1 }
    public enum XlCellType { xlCellTypeFormulas = -4123 }
    public enum XlWindowState { xlMaximized = -4137, xlMinimized = -4140, xlNormal = -4143 }
    public enum XlCutCopyMode { xlCopy = 1, xlCut = 2 }
}
