/*
 * Exception for a failed Unity WWW request; the constructor keeps nothing from the request.
 */
using System;
using UnityEngine;

sealed class WebRequestException : Exception
{
    public WebRequestException(WWW www) {}
}
