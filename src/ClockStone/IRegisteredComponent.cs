/*
 * Contract for components that report the base class type they register under.
 */
using System;

namespace ClockStone
{
    public interface IRegisteredComponent
    {

        Type GetRegisteredComponentBaseClassType();

    }

}
