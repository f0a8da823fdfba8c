<%@ Page Language="C#" AutoEventWireup="true" Inherits="CustomerPortal_NewBS4.Logout" %>
