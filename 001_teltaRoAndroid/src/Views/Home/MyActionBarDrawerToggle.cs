/*
 * Drawer toggle that passes the drawer's opened and closed callbacks on as plain .NET events. A
 * screen can then react by subscribing instead of subclassing.
 */
using System;
using Android.App;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.DrawerLayout.Widget;

namespace teltaRo.Android.Views.Home
{
    public class MyActionBarDrawerToggle : ActionBarDrawerToggle
    {
        public MyActionBarDrawerToggle(Activity activity, DrawerLayout drawerLayout, AndroidX.AppCompat.Widget.Toolbar toolbar, int openedResource, int closedResource)
            : base(activity, drawerLayout, toolbar, openedResource, closedResource)
        {
        }

        public event EventHandler DrawerOpened;
        public event EventHandler DrawerClosed;

        public override void OnDrawerOpened(View drawerView)
        {
            // The base handling runs before subscribers are told.
            base.OnDrawerOpened(drawerView);
            // The null-conditional invoke means nothing happens when there are no subscribers.
            DrawerOpened?.Invoke(this, EventArgs.Empty);
        }

        public override void OnDrawerClosed(View drawerView)
        {
            base.OnDrawerClosed(drawerView);
            DrawerClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
