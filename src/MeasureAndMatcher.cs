/*
 * Lays out a row of components left to right inside a rectangle: each gets the row's y and height,
 * a width it measures for that height, and starts after the previous one's right edge plus a gap.
 * Result is replaced on each non-null call.
 */
namespace AssemblyCSharp {
public class MeasureAndMatcher {
    private PrivotiaApplicationBase mApp;
    public MeasureAndMatcher(PrivotiaApplicationBase app) { mApp = app; }
    public UnityEngine.Rect[] Result { get; private set; }
    /// <summary>
    /// available space will be filled as width in front of other components
    /// </summary>
    public bool Match( UnityEngine.Rect position, IWidthMeasurable[] measureables, float space ) {
        // A null array returns false and leaves Result from the previous call unchanged.
        if ( measureables == null ) { return false; }
        Result = new UnityEngine.Rect[measureables.Length];
        space = mApp.ResourceManager.AdjustDimention( space );
        for ( int i = 0 ; i < measureables.Length ; i++ ) {
            float left = position.x;
            if ( 0 < i ) {
                left = Result[i - 1].xMax;
            }
            // With x 10, widths 20 and 30 and space 5, the rectangles start at 10 and 35.
            Result[i] = new UnityEngine.Rect( left + ( 0 < i ? space : 0 ), position.y, measureables[i].MeasureWidth( position.height ), position.height );
        }
        return true;
    }
}
}
