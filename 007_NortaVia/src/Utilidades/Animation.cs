/*
 * Fades a WPF element's opacity between two values over a duration in milliseconds by building and
 * starting a one-off storyboard.
 */
using System;
using System.Windows;
using System.Windows.Media.Animation;


namespace NortaVia.Utilidades
{
    public static class Animation
    {
        public static void AnimateOpacity(UIElement target, double from, double to, int duration)
        {
            // Opacity is set to zero before the animation starts, whatever value from holds.
            target.Opacity = 0;
            var time = new TimeSpan(0, 0, 0, 0, duration);
            var animation = new DoubleAnimation
            {
                From = from,
                To = to,
                Duration = new Duration(time)
            };
            Storyboard.SetTarget(animation, target);
            Storyboard.SetTargetProperty(animation, new PropertyPath("Opacity"));
            var story = new Storyboard();
            story.Children.Add(animation);
            story.Begin();
        }
    }
}
