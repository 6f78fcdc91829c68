/*
 * Declares an Install entry point taking a local environment and a software package id, with an
 * empty body.
 */
using System.IO.Abstractions;
using TelnoRix.Core.model;

namespace TelnoRix.Core.util;

class SoftwarePackageInstaller
{
    public void Install(LocalEnvironment env, int softwarePackageId)
    {
    }
}
