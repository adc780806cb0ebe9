// Stand-in for Google Play services' Maps and Tasks bindings (Android.Gms.Maps, Android.Gms.Maps.Model, Android.Gms.Tasks):
// a map keeps its markers, camera and settings, and is handed to the GetMapAsync callback on the UI thread; a task hands
// its result to its success listeners on the UI thread. Nothing is drawn.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Gms.Maps.Model;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }

        internal float Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool ZoomControlsEnabled { get; set; }

        public bool CompassEnabled { get; set; }
    }

    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNormal = 1;

        public int MapType { get; set; } = MapTypeNormal;

        public UiSettings UiSettings { get; } = new UiSettings();

        public IList<Marker> Markers { get; } = new List<Marker>();

        /// <summary>
        /// Null until MoveCamera is first called, whereas a real GoogleMap always reports a camera
        /// position.
        /// </summary>
        public CameraPosition CameraPosition { get; private set; }

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(options.Position, options.Title);
            Markers.Add(marker);
            return marker;
        }

        public void MoveCamera(CameraUpdate update) => CameraPosition = new CameraPosition(update.Target, update.Zoom);
    }

    public class MapFragment : Fragment
    {
        public GoogleMap Map { get; } = new GoogleMap();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => new FrameLayout(inflater.Context);

        public void GetMapAsync(IOnMapReadyCallback callback) => AndroidHost.Post(() => callback.OnMapReady(Map));
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public override string ToString() => FormattableString.Invariant($"lat/lng: ({Latitude},{Longitude})");
    }

    public class MarkerOptions : Java.Lang.Object
    {
        public LatLng Position { get; private set; }

        public string Title { get; private set; }

        public MarkerOptions SetPosition(LatLng latlng)
        {
            Position = latlng;
            return this;
        }

        public MarkerOptions SetTitle(string title)
        {
            Title = title;
            return this;
        }
    }

    public class Marker : Java.Lang.Object
    {
        internal Marker(LatLng position, string title)
        {
            Position = position;
            Title = title;
        }

        public LatLng Position { get; }

        public string Title { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        internal CameraPosition(LatLng target, float zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }

        public float Zoom { get; }
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public class Task : Java.Lang.Object
    {
        private readonly Java.Lang.Object _result;

        internal Task(Java.Lang.Object result)
        {
            _result = result;
        }

        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            // The listener is always called, on the UI thread, because every task in this stub has
            // already succeeded; a Play services task calls its success listeners only once it
            // succeeds, and never when it fails.
            AndroidHost.Post(() => listener.OnSuccess(_result));
            return this;
        }
    }
}
