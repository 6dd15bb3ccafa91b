/*
 * Builds map spans and polylines for the passenger map from Location values. The span helpers take
 * the bounding box of the points, centre on it and derive a radius from its diagonal. The line
 * helpers return either one Polyline or a list of short Polylines that together read as a dashed
 * line. The two curved helpers share a quadratic Bézier whose control point sits at a corner of
 * the box around the start and end points, sampled every 0.001 of t. On iOS the solid curve, the
 * route and the dashed curve halve the stroke width, never going below 1.
 */
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Maps;
using QuateRen.PelraNex.Mobile.Common.Interfaces;

namespace QuateRen.PelraNex.Mobile.PassengerApp.UIHelper;

public static class MapHelper
{
    /// <summary>
    /// Returns a fixed-radius span around one point; without a custom value the radius is 100 m.
    /// </summary>
    public static MapSpan CalculateMapSpanForCoordinate(double latitude, double longitude, double? customZoomLevelInMeters = null)
    {
        return MapSpan.FromCenterAndRadius(new Location(latitude, longitude), Distance.FromMeters(customZoomLevelInMeters ?? 100));
    }

    /// <summary>
    /// Returns null for a null or empty list; otherwise it returns a span centred on the bounding
    /// box of all the points.
    /// </summary>
    public static MapSpan? CalculateMapSpanToDisplayAllCoordinates(IList<Location> positionsToDisplay, double? customZoomLevelInMeters = null, double? zoomLevelIncrementerInMeters = null)
    {
        if (positionsToDisplay == null || positionsToDisplay.Count == 0)
            return null;
        List<double> lats = positionsToDisplay.Select(z => z.Latitude).ToList();
        List<double> lons = positionsToDisplay.Select(z => z.Longitude).ToList();
        var minLat = lats.Min();
        var maxLat = lats.Max();
        var minLong = lons.Min();
        var maxLong = lons.Max();

        double centerLat = (minLat + maxLat) / 2;
        double centerLong = (minLong + maxLong) / 2;

        // The radius is 0.9 times the GPSHelper distance between the box's south-west and
        // north-east corners, and it is used as metres below.
        double radiusInMeter = Common.UIHelpers.GPSHelper.CalculateDistanceFromCoordinate(minLat, minLong, maxLat, maxLong) * 0.9;//magic number corrigation, to be sure everything is displayed to the winshield

        // Small spans are clamped before the optional increment is added; for example, a single
        // point gives distance 0 and so a 20 m radius.
        if (radiusInMeter < 20)
            radiusInMeter = 20;

        if(zoomLevelIncrementerInMeters !=null)
            radiusInMeter += zoomLevelIncrementerInMeters.Value;

        var center = new Location(centerLat, centerLong);
        // A custom zoom level replaces the computed radius entirely, skipping both the clamp and
        // the increment.
        return MapSpan.FromCenterAndRadius(center, Distance.FromMeters(customZoomLevelInMeters ?? radiusInMeter));
    }

    /// <summary>
    /// Gets the desired map zoom level given by the provided locations
    /// </summary>
    public static double CalculateZoomLevelToDisplayAllCoordinates(IEnumerable<Location> positionsToDisplay)
    {
        // Returns the same 0.9-scaled corner distance as the span helper, with no clamp. An empty
        // sequence makes Min throw InvalidOperationException.
        List<double> lats = positionsToDisplay.Select(z => z.Latitude).ToList();
        List<double> lons = positionsToDisplay.Select(z => z.Longitude).ToList();
        var minLat = lats.Min();
        var maxLat = lats.Max();
        var minLong = lons.Min();
        var maxLong = lons.Max();
        double radiusInMeter = Common.UIHelpers.GPSHelper.CalculateDistanceFromCoordinate(minLat, minLong, maxLat, maxLong) * 0.9;//magic number corrigation, to be sure everything is displayed to the winshield

        return radiusInMeter;
    }

    /// <summary>
    /// Draws one solid curved line from start to end as a single Polyline.
    /// </summary>
    public static Polyline GetCurveFromPositions(Location startPosition, Location endPosition, Color? color = null, float strokeWidth = 15)
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            // On iOS the width is halved with 1 as the floor: 15 becomes 7.5, while 1.5 would
            // halve to 0.75 and is raised to 1 with a warning.
            if (strokeWidth / 2f < 1)
            {
                Common.Logging.MobileLogger.Instance.LogWarning("MapHelper at GetDashedCurveFromPositions: StrokeWidth was too thin, to corrigate on iOS: " + strokeWidth.ToString());
                strokeWidth = 1;
            }
            else
            {
                strokeWidth = strokeWidth / 2;
            }
        }
        // Without a colour, the ColorYellow entry of the running application's resources is used.
        var polyline = new Polyline
        {
            StrokeColor = color ?? (Color)Microsoft.Maui.Controls.Application.Current!.Resources["ColorYellow"],
            StrokeWidth = strokeWidth
        };

        // The control point pairs the lower of the two latitudes with the longitude of the point
        // that has the higher latitude, so the curve bows toward that corner of the box.
        var curveCenterPoint = startPosition.Latitude <= endPosition.Latitude ? new Location(startPosition.Latitude, endPosition.Longitude) : new Location(endPosition.Latitude, startPosition.Longitude);

        // Samples (1-t)²·start + 2(1-t)t·control + t²·end in steps of 0.001, which gives about a
        // thousand points starting at the start position.
        for (double t = 0; t <= 1; t += 0.001)
        {
            double midPointOfCurveLat = (1 - t) * (1 - t) * startPosition.Latitude + 2 * (1 - t) * t * curveCenterPoint.Latitude + t * t * endPosition.Latitude;
            double midPointOfCurveLong = (1 - t) * (1 - t) * startPosition.Longitude + 2 * (1 - t) * t * curveCenterPoint.Longitude + t * t * endPosition.Longitude;
            polyline.Geopath.Add(new Location(midPointOfCurveLat, midPointOfCurveLong));
        }

        return polyline;
    }

    /// <summary>
    /// Uses the same stroke and colour rules as the curve, but the Geopath is just the given
    /// positions in their enumeration order.
    /// </summary>
    public static Polyline GetPolylineForRoute(IEnumerable<Location> positions, Color? color = null, float strokeWidth = 15)
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            if (strokeWidth / 2f < 1)
            {
                Common.Logging.MobileLogger.Instance.LogWarning("MapHelper at GetDashedCurveFromPositions: StrokeWidth was too thin, to corrigate on iOS: " + strokeWidth.ToString());
                strokeWidth = 1;
            }
            else
            {
                strokeWidth = strokeWidth / 2;
            }
        }
        var polyline = new Polyline
        {
            StrokeColor = color ?? (Color)Microsoft.Maui.Controls.Application.Current!.Resources["ColorYellow"],
            StrokeWidth = strokeWidth
        };
        foreach (var item in positions)
        {
            polyline.Geopath.Add(item);
        }
        return polyline;
    }


    /// <summary>
    /// Splits the straight start–end line into dashDivisor equal steps and keeps every other step,
    /// starting with the first.
    /// </summary>
    public static List<Polyline> GetDashedPolyLineFromPositions(Location startPosition, Location endPosition, Color? color = null, float strokeWidth = 15, int dashDivisor = 30)
    {
        var polylines = new List<Polyline>();

        var polyline = new Polyline
        {
            StrokeColor = color ?? (Color)Microsoft.Maui.Controls.Application.Current!.Resources["ColorYellow"],
            StrokeWidth = strokeWidth
        };

        // The step sizes are absolute, and the lat_op and lon_op flags choose their signs, so the
        // walk heads toward the end point on both axes.
        double latitudeDistance = Math.Abs(startPosition.Latitude - endPosition.Latitude);
        double longitudeDistance = Math.Abs(startPosition.Longitude - endPosition.Longitude);

        double latitudeStep = latitudeDistance / dashDivisor;
        double longitudeStep = longitudeDistance / dashDivisor;

        bool lat_op = startPosition.Latitude < endPosition.Latitude;
        bool lon_op = startPosition.Longitude < endPosition.Longitude;

        bool drawDash = true;
        Location currentPosition = startPosition;

        // With the default 30 steps, steps 0, 2, …, 28 become 15 two-point Polylines. A divisor of
        // 0 or less returns an empty list, and this helper applies no iOS width halving.
        for (int i = 0; i < dashDivisor; i++)
        {
            Location nextPosition = new Location(lat_op ? currentPosition.Latitude + latitudeStep : currentPosition.Latitude - latitudeStep,
                                                lon_op ? currentPosition.Longitude + longitudeStep : currentPosition.Longitude - longitudeStep);

            if (drawDash)
            {
                polylines.Add(new Polyline
                {
                    StrokeColor = color ?? (Color)Microsoft.Maui.Controls.Application.Current!.Resources["ColorYellow"],
                    StrokeWidth = strokeWidth,
                    Geopath =
                    {
                        currentPosition,
                        nextPosition
                    }
                });
            }

            currentPosition = nextPosition;
            drawDash = !drawDash;
        }

        return polylines;
    }



    /// <param name="dashLength">use: 1.5km or 0.5m units for example...</param>
    public static List<Polyline> GetDashedCurveFromPositions(Location startPosition, Location endPosition, Color? color = null, float strokeWidth = 15, double dashLength = 0.25)
    {
        // Dashes along the same Bézier as GetCurveFromPositions; each dash is its own Polyline in
        // the returned list, and the default colour is light blue.
        var polylines = new List<Polyline>();
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            if (strokeWidth / 2f < 1)
            {
                Common.Logging.MobileLogger.Instance.LogWarning("MapHelper at GetDashedCurveFromPositions: StrokeWidth was too thin, to corrigate on iOS: " + strokeWidth.ToString());
                strokeWidth = 1;
            }
            else
            {
                strokeWidth = strokeWidth / 2;
            }
        }
        var polyline = new Polyline
        {
            StrokeColor = color ?? Colors.LightBlue,
            StrokeWidth = strokeWidth
        };
        var curveCenterPoint = startPosition.Latitude <= endPosition.Latitude ? new Location(startPosition.Latitude, endPosition.Longitude) : new Location(endPosition.Latitude, startPosition.Longitude);

        // The distance is in kilometres, so dashLength is compared in kilometres too. For example,
        // 2 km with 0.25 gives 8 segments, which the odd rule below raises to 9; a ratio of 3 or
        // less gives 3.
        var distance = startPosition.CalculateDistance(new Location(endPosition.Latitude, endPosition.Longitude), DistanceUnits.Kilometers);
        var dashDivisor = distance / dashLength > 3 ? (int)(distance / dashLength) : 3;

        // An odd segment count lets the alternation that begins on a dash also end on one: 9
        // segments give dashes on segments 1, 3, 5, 7 and 9.
        if (dashDivisor % 2 == 0)
            dashDivisor++;

        bool drawDashTime = false;//Toggles between drawing a dash and a gap
        for (double t = 0; t <= 1; t += 0.001)
        {
            if (drawDashTime)
            {
                double midPointOfCurveLat = (1 - t) * (1 - t) * startPosition.Latitude + 2 * (1 - t) * t * curveCenterPoint.Latitude + t * t * endPosition.Latitude;
                double midPointOfCurveLong = (1 - t) * (1 - t) * startPosition.Longitude + 2 * (1 - t) * t * curveCenterPoint.Longitude + t * t * endPosition.Longitude;
                polyline.Geopath.Add(new Location(midPointOfCurveLat, midPointOfCurveLong));
            }

            // Boundaries fall where the thousandth index of t divides by 1000/dashDivisor, which
            // is 111 for 9 segments, and the period is held at 1 above 1000 segments. Index 0
            // turns drawing on. At each later boundary, either a finished dash is stored and a
            // fresh Polyline is started, or a gap ends. Points are added only while drawing, so
            // gaps leave no geometry.
            if (((int)(t * 1000) % Math.Max(1, 1000 / dashDivisor)) == 0)
            {
                if (drawDashTime)
                {
                    polylines.Add(polyline);
                    polyline = new Polyline
                    {
                        StrokeColor = color ?? Colors.LightBlue,
                        StrokeWidth = strokeWidth
                    };
                }
                drawDashTime = !drawDashTime;
            }
        }
        return polylines;
    }
}
