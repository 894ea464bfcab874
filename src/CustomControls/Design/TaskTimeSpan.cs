/*
 * Declares a delegate that takes a designer host and one untyped parameter and returns object.
 */
using System.ComponentModel.Design;

namespace NorroRio.CustomControls.Design
{
    public delegate object TransactionAwareParammedMethod(IDesignerHost theHost, object theParam);
}
