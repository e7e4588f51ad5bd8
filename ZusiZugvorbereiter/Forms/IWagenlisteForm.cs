/*
 * Page formats, plus a form contract that reports the form's PageFormat and exposes an UpdateData
 * method.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using ZusiZugvorbereiter.Data;

namespace ZusiZugvorbereiter.Forms
{
    public enum PageFormat
    {
        A5,
        A5landscape,
        A4
    }

    public interface IWagenlisteForm
    {
        PageFormat PageFormat { get; }

        void UpdateData();
    }

}
