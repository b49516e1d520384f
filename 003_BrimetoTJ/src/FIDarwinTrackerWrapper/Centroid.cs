using System;

namespace Brimeto.TJ.FIDarwinTrackerWrapper
{
    public class Centroid : IDisposable
    {
        public Entry Quantity;         // pixel count of the blob
        public Entry Luminance;        // cumulative value of the blob
        public Entry Radius;           // radius of the blob
        public Entry x;           // coordinate x of the blob center in pixel
        public Entry y;           // coordinate y of the blob center in pixel
        public Entry X;           // coordinate x of the blob center in meter
        public Entry Y;           // coordinate y of the blob center in meter
        public Entry D;           // distance of the blob center in meter from the sensor center

        // managed resource disposal
        private Boolean IsDisposed = false;

        public Centroid()
        {
            Quantity = new Entry();
            Luminance = new Entry();
            Radius = new Entry();
            x = new Entry();
            y = new Entry();
            X = new Entry();
            Y = new Entry();
            D = new Entry();
        }

        // destructor
        ~Centroid()
        {
            Dispose();
        }

        // Implement IDisposable.
        public void Dispose()
        {
            // Dispose can run twice, once directly and once from the finalizer, so the flag makes
            // the second call do nothing.
            if (!this.IsDisposed)
            {
                Quantity = null;
                Luminance = null;
                Radius = null;
                x = null;
                y = null;
                X = null;
                Y = null;
                D = null;
                this.IsDisposed = true;
            }
        }

        /// <summary>
        /// Must not be called after Dispose, because the cleared fields are used without null
        /// checks.
        /// </summary>
        public void Initialise()
        {
            this.Stop();

            Quantity.Initialise();
            Luminance.Initialise();
            Radius.Initialise();
            x.Initialise();
            y.Initialise();
            X.Initialise();
            Y.Initialise();
            D.Initialise();
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Every entry takes the same validity flag, uQuantity &gt; 0, so a reading with zero
        /// pixels is passed as invalid to all eight entries, not only Quantity.
        /// </summary>
        public void Add(UInt32 uQuantity, UInt32 uLuminance, Double dRadius, Double dx, Double dy, Double dX, Double dY, Double dD)
        {
            // The null checks let Add run after Dispose, which clears every field; it then records
            // nothing.
            if (Quantity != null) Quantity.Add(uQuantity > 0, uQuantity);
            if (Luminance != null) Luminance.Add(uQuantity > 0, uLuminance);
            if (Radius != null) Radius.Add(uQuantity > 0, dRadius);
            if (x != null) x.Add(uQuantity > 0, dx);
            if (y != null) y.Add(uQuantity > 0, dy);
            if (X != null) X.Add(uQuantity > 0, dX);
            if (Y != null) Y.Add(uQuantity > 0, dY);
            if (D != null) D.Add(uQuantity > 0, dD);
        }
    }
}
