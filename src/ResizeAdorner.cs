/*
 * Lets the user resize and move MainWindow by dragging eight thumbs laid round the window's
 * LayoutRoot, with a full-size overlay Canvas that shows dragBrush while a drag is running. The
 * constructor records the window's size and position, creates the thumbs through PlaceThumb and
 * builds the overlay. Each drag step goes to Thumb_DragDelta, which writes new bounds to the
 * window. DragCompleted and RefreshLayout then re-place the thumbs and record the current size and
 * position again as the base for the next drag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace App
{
    class ResizeAdorner
    {

        private MainWindow window;
        private ControlTemplate thumbTemplate;
        private Canvas overlay;
        private Brush dragBrush;
        /// <summary>
        /// The original* fields are taken when the object is built and again after each
        /// DragCompleted or RefreshLayout. Thumb_DragDelta adds the drag change to them for an axis
        /// whose widthSet or heightSet flag stays false.
        /// </summary>
        private double originalWidth;
        private double originalHeight;
        private double originalLeft;
        private double originalTop;

        private ActivationChecker brushProvider = new ActivationChecker();

        /// <summary>
        /// Thumbs are added in creation order, so index i always holds the thumb placed at position
        /// i + 1; the re-placement loops rely on this.
        /// </summary>
        List<Thumb> thumbs = new List<Thumb>();

        public ResizeAdorner(MainWindow owner, ControlTemplate template)
        {


            window = owner;
            thumbTemplate = template;

            originalHeight = Holder1072.Invoke(window);
            originalWidth = StaticHolder121.Invoke(window);

            originalTop = InstanceHolder59.Invoke(window);
            originalLeft = SingletonHolder139.Invoke(window);

            // Positions 1 to 8 go clockwise round the frame from (0,0): corner, top edge, corner,
            // right edge, corner, bottom edge, corner, left edge.
            PlaceThumb(1, new Thumb(), true);
            PlaceThumb(2, new Thumb(), true);
            PlaceThumb(3, new Thumb(), true);
            PlaceThumb(4, new Thumb(), true);
            PlaceThumb(5, new Thumb(), true);
            PlaceThumb(6, new Thumb(), true);
            PlaceThumb(7, new Thumb(), true);
            PlaceThumb(8, new Thumb(), true);

            dragBrush = brushProvider.GetBrush(EmbeddedStrings.ReadEmbeddedString(378));

            // The overlay is added to window.LayoutRoot through the same Holder0732 call as each
            // thumb, but only after all eight thumbs.
            overlay = new Canvas();

            StaticHolder101.Invoke(overlay, EmbeddedStrings.ReadEmbeddedString(397));
            // SingletonHolder004 gets SingletonHolder113's value here and again in DragCompleted,
            // and gets dragBrush during a drag, so it switches between the two.
            SingletonHolder004.Invoke(overlay, SingletonHolder113.Call());
            Holder066.Invoke(overlay, StaticHolder121.Invoke(window));
            Holder052.Invoke(overlay, Holder1072.Invoke(window));
            ImageHitTestSetter.Invoke(overlay, false);

            Holder0732.Invoke(ChildrenAccessor.Invoke(window.LayoutRoot), overlay);
        }

        /// <summary>
        /// With create false, only size and position are updated. With create true, the thumb is
        /// also templated, labelled, given a cursor and handlers, and added to LayoutRoot and to
        /// thumbs, so true must be used once per thumb.
        /// </summary>
        private void PlaceThumb(int position, Thumb thumb, bool create)
        {


            double left = 0;
            double top = 0;
            double width = 0;
            double height = 0;
            // Corners are 8×8. Edge thumbs span the side minus both corners: if StaticHolder121
            // gives 1000, the top edge is 984 wide at left 8, and the right-hand corners sit at
            // left 992.
            double size = 8;
            // The cursor is only applied when create is true, so re-placing a thumb keeps its
            // first cursor.
            Cursor cursor = InstanceHolder034.Call();


            switch (position)
            {
                case 1:

                    width = size;
                    height = size;

                    cursor = InstanceHolder89.Call();
                    left = 0;
                    top = 0;
                    break;

                case 2:

                    width = (StaticHolder121.Invoke(window) - (size * 2));
                    height = size;
                    cursor = SizeNsCursor.Call();
                    left = size;
                    top = 0;
                    break;

                case 3:

                    width = size;
                    height = size;
                    cursor = InstanceHolder90.Call();
                    left = (StaticHolder121.Invoke(window) - size);
                    top = 0;
                    break;

                case 4:

                    width = size;
                    height = ((Holder1072.Invoke(window) - (size * 2)));
                    cursor = InstanceHolder107.Call();
                    left = (StaticHolder121.Invoke(window) - size);
                    top = size;
                    break;

                case 5:

                    width = size;
                    height = size;
                    cursor = InstanceHolder89.Call();
                    left = (StaticHolder121.Invoke(window) - size);
                    top = (Holder1072.Invoke(window) - size);
                    break;

                case 6:

                    width = (StaticHolder121.Invoke(window) - (size * 2));
                    height = size;
                    cursor = SizeNsCursor.Call();
                    left = size;
                    top = (Holder1072.Invoke(window) - size);
                    break;

                case 7:

                    width = size;
                    height = size;
                    cursor = InstanceHolder90.Call();
                    left = 0;
                    top = (Holder1072.Invoke(window) - size);
                    break;

                case 8:

                    width = size;
                    height = ((Holder1072.Invoke(window) - (size * 2)));
                    cursor = InstanceHolder107.Call();
                    left = 0;
                    top = size;
                    break;
            };

            Holder066.Invoke(thumb, width);
            Holder052.Invoke(thumb, height);

            ServiceHolder144.Call(thumb, left);
            StaticHolder140.Call(thumb, top);


            if (create == true)
            {
                Holder087.Invoke(thumb, thumbTemplate);

                ServiceHolder014.Call(thumb, 99999999);

                // The label comes from embedded string 245 and the position number.
                // Thumb_DragDelta compares it with other embedded strings to choose a branch.
                StaticHolder101.Invoke(thumb,
                                      StaticHolder24.Call(
                                          EmbeddedStrings.ReadEmbeddedString(245),
                                          Holder1082.Call(
                                              ref position)));

                int childIndex = Holder0732.Invoke(ChildrenAccessor.Invoke(window.LayoutRoot), thumb);

                Holder0812.Invoke(thumb, cursor);

                // Thumb_DragDelta and Thumb_DragCompleted are each registered through two
                // different holders.
                InstanceHolder72.Invoke(thumb, new DragDeltaEventHandler(Thumb_DragDelta));
                StaticHolder68.Invoke(thumb, new DragDeltaEventHandler(Thumb_DragDelta));

                ServiceHolder096.Invoke(thumb, new DragCompletedEventHandler(Thumb_DragCompleted));
                ServiceHolder112.Invoke(thumb, new DragCompletedEventHandler(Thumb_DragCompleted));

                SharedHolder148.Invoke(thumbs, thumb);

            }

        }

        /// <summary>
        /// Re-places every thumb for the new window size, restores the overlay's non-drag value and
        /// lays out the window. It then records the new bounds so the next drag starts from them.
        /// </summary>
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs args)
        {
            for (int i = 0; i < ServiceHolder129.Invoke(thumbs); i++)
            {
                PlaceThumb(i + 1, Holder001.Invoke(thumbs, i), false);
            }


            SingletonHolder004.Invoke(overlay, SingletonHolder113.Call());

            window.UpdateLayout();

            originalWidth = StaticHolder121.Invoke(window);
            originalHeight = Holder1072.Invoke(window);
            originalTop = InstanceHolder59.Invoke(window);
            originalLeft = SingletonHolder139.Invoke(window);

            window.UpdateWindowFrame();


        }

        /// <summary>
        /// Re-places the thumbs, resizes the overlay and records the current bounds without
        /// starting or ending a drag. Call it after the window's bounds change some other way, so
        /// the next drag starts from the right base.
        /// </summary>
        public void RefreshLayout()
        {
            for (int i = 0; i < ServiceHolder129.Invoke(thumbs); i++)
            {
                PlaceThumb(i + 1, Holder001.Invoke(thumbs, i), false);
            }

            Holder066.Invoke(overlay, StaticHolder121.Invoke(window));
            Holder052.Invoke(overlay, Holder1072.Invoke(window));

            originalWidth = StaticHolder121.Invoke(window);
            originalHeight = Holder1072.Invoke(window);
            originalTop = InstanceHolder59.Invoke(window);
            originalLeft = SingletonHolder139.Invoke(window);
        }

        private void Thumb_DragDelta(object sender, DragDeltaEventArgs args)
        {

            double deltaX = ServiceHolder006.Invoke(args);
            double deltaY = SharedHolder036.Invoke(args);

            Thumb thumb = sender as Thumb;

            bool widthSet = false;
            bool heightSet = false;

            // The new values start from the window's current bounds. Branches that set widthSet or
            // heightSet change them from there, and the other axes are rebuilt from the original*
            // fields further down.
            double newWidth = StaticHolder121.Invoke(window);
            double newHeight = Holder1072.Invoke(window);

            double newLeft = SingletonHolder139.Invoke(window);
            double newTop = InstanceHolder59.Invoke(window);

            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(258)))
            {
                heightSet = true;
                widthSet = true;

                // Negating the change moves the edge with the pointer: a vertical change of 10
                // gives top + 10 and height − 10, so the bottom edge stays in place.
                deltaY = -SharedHolder036.Invoke(args);
                newTop = newTop - deltaY;
                newHeight = newHeight + deltaY;

                deltaX = -ServiceHolder006.Invoke(args);
                newLeft = newLeft - deltaX;
                newWidth = newWidth + deltaX;

            }

            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(273)))
            {

                heightSet = true;

                deltaY = -SharedHolder036.Invoke(args);
                newTop = newTop - deltaY;
                newHeight = newHeight + deltaY;

                // Setting deltaX to zero with widthSet false means the width falls back to exactly
                // originalWidth below.
                widthSet = false;

                deltaX = 0;
                newLeft = newLeft - deltaX;
                newWidth = newWidth + deltaX;


            }

            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(288)))
            {

                heightSet = true;

                deltaY = -SharedHolder036.Invoke(args);
                newTop = newTop - deltaY;
                newHeight = newHeight + deltaY;

                // deltaX is left as raised, so the width below becomes originalWidth plus the raw
                // horizontal change.
                widthSet = false;


            }

            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(303)))
            {

                heightSet = false;
                deltaY = 0;

                widthSet = false;


            }


            // Neither flag is set and neither delta is cleared, so both sizes below become
            // original plus raw change. The same happens when the label matches no branch.
            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(318)))
            {

                heightSet = false;

                widthSet = false;


            }


            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(333)))
            {

                heightSet = false;
                deltaX = 0;

                widthSet = false;


            }


            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(348)))
            {

                heightSet = false;

                widthSet = true;
                deltaX = -ServiceHolder006.Invoke(args);
                newLeft = newLeft - deltaX;
                newWidth = newWidth + deltaX;


            }


            if (Holder039.Equals(CommandNames.Invoke(thumb), EmbeddedStrings.ReadEmbeddedString(363)))
            {

                heightSet = false;
                deltaY = 0;
                widthSet = true;
                deltaX = -ServiceHolder006.Invoke(args);
                newLeft = newLeft - deltaX;
                newWidth = newWidth + deltaX;

            }


            // For example, an originalWidth of 1000 with a deltaX of 50 gives 1050. The other
            // dimension is worked out the same way.
            if (widthSet == false)
            {
                newWidth = originalWidth + deltaX;
            }

            if (heightSet == false)
            {
                newHeight = originalHeight + deltaY;
            }


            // The minimum size of 800×600 is applied after every branch, so no drag can make the
            // window smaller. Top and left have already been moved by then.
            if (newWidth < 800)
            {
                newWidth = 800;
            }

            if (newHeight < 600)
            {
                newHeight = 600;

            }



            // The four computed values are written to the window. The overlay then takes the
            // window's resulting size and switches to dragBrush until DragCompleted restores it.
            LeftSetter.Invoke(window, newTop);
            Holder0572.Invoke(window, newLeft);
            Holder066.Invoke(window, newWidth);
            Holder052.Invoke(window, newHeight);

            Holder066.Invoke(overlay, StaticHolder121.Invoke(window));
            Holder052.Invoke(overlay, Holder1072.Invoke(window));

            SingletonHolder004.Invoke(overlay, dragBrush);


        }


    }

}
