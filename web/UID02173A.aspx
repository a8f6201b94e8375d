<%@ Page Language="C#" Inherits="Ixlelin.UserPanel.UID02173A" %>
